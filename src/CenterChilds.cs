/*
 * Lays out this object's children in a grid of rows, centred on the parent, and keeps it current
 * in edit mode as well as play mode. Start does a first layout. Update redoes it only when the
 * child count changes or a public setting no longer matches its private copy. CenterObjects fills
 * rows in child order, and each row may hold a different number of children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CenterChilds : MonoBehaviour {

	public enum DirectionEnum {
		VERTICAL,
		HORIZONTAL
	}
	public DirectionEnum direction;
	public float separator = 200;
	public float rowSeparator = 500;
	public int maxPerRow = 5;
	public int forceRows = 0;
	public bool centerChilds = true;

	/// <summary>
	/// Copies of the public settings from the last check, so that Update can tell when something
	/// was edited in the Inspector.
	/// </summary>
	float _separator, _rowSeparator;
	int _maxPerRow, _forceRows;
	bool _centerChilds = true;

	int childs = 0;

	void Start() {
		CenterObjects();
	}

	bool NeedUpdateParams() {
		if (_separator != separator || _rowSeparator != rowSeparator || _maxPerRow != maxPerRow || _forceRows != forceRows || _centerChilds != centerChilds) {
			_separator = separator;
			_rowSeparator = rowSeparator;
			_maxPerRow = maxPerRow;
			_forceRows = forceRows;
			_centerChilds = centerChilds;
			return true;
		}
		return false;
	}

	void Update() {
		//allways update by child because we need execute in edit mode
		if (childs != gameObject.transform.childCount || NeedUpdateParams()) { // this avoid update each frame
			childs = gameObject.transform.childCount;
			CenterObjects();
		}
	}

	public void CenterObjects() {
		// With 7 children, maxPerRow 5 and forceRows 0: rows = ceil(7/5) = 2, then per row =
		// ceil(7/2) = 4, which gives rows of 4 and 3 instead of 5 and 2. With forceRows set,
		// maxPerRow is used as is, and children past rows*maxPerRow are not moved.
		int rows = forceRows > 0 ? forceRows : Mathf.CeilToInt(gameObject.transform.childCount / (float)maxPerRow);
		int _maxPerRow = forceRows > 0 ? maxPerRow : Mathf.CeilToInt(gameObject.transform.childCount / (float)rows);
		float center = centerChilds ? rows / 2.0f - 0.5f : 0;
		for (int i = 0; i < rows; i++) {
			// Size of this row, which is short only for the last row; with 7 children in rows of
			// 4, row 1 holds 7 - 4 = 3.
			int cuentaFila = gameObject.transform.childCount - i * _maxPerRow < _maxPerRow ? gameObject.transform.childCount - i * _maxPerRow : _maxPerRow;
			// The middle index of the row, which puts the row's midpoint at zero: a row of 4 gives
			// 1.5, so its x offsets are -300, -100, 100 and 300 when separator is 200.
			float correctedCenter = centerChilds ? cuentaFila / 2.0f - 0.5f : 0;
			for (int j = 0; j < _maxPerRow; j++) {
				if (j + i * _maxPerRow < gameObject.transform.childCount) {
					int index = j + i * _maxPerRow;
					GameObject ch = gameObject.transform.GetChild(index).gameObject;
					float indexSeparationToCenter = (correctedCenter - j) * separator;
					float rowSeparationToCenter = (i - center) * rowSeparator;
					if (ch != null) {
						if (direction == DirectionEnum.HORIZONTAL) {
							// In horizontal mode the sign is flipped, so the index grows to the
							// right and the row grows downward.
							ch.transform.localPosition = new Vector3(-indexSeparationToCenter, -rowSeparationToCenter, 0); //this is because the child in the editor haven't same transform values
						} else if (direction == DirectionEnum.VERTICAL) {
							ch.transform.localPosition = new Vector3(rowSeparationToCenter, indexSeparationToCenter, 0); //this is because the child in the editor haven't same transform values
						}
					}
				}
			}
		}
	}
}
