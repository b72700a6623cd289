/*
 * Fills and positions the wave preview panel. Configure writes one line per enemy id with its
 * summed count and sizes the background to the text. Update reads the selected marker from
 * WaveMarkerUI every frame and keeps the panel beside it, on the side away from its arrow and
 * inside the UI camera's view. Tapping the panel calls that marker's wave early.
 */
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class WavePreviewController : MonoBehaviour 
{
    const float distanceBetweenItems = 7f;
    public Transform positioner;
    public Transform container;
    public Vector2 offset;
    public UILabel enemiesLabel;
    public UILabel incomingWaveLabel;
    public UILabel tapAgainToCallLabel;
    public UIWidget spriteBackground;
    public int heightOffset;
    /// <summary>
    /// Format template, taken from the label's text the first time Configure runs.
    /// </summary>
    private string localizationText = string.Empty;

    /// <summary>
    /// Positions the panel once, before its first frame.
    /// </summary>
    void Awake()
    {
        Update();
    }

    public void Configure(Wave wave)
    {
        // Captured only on the first call because the label text is overwritten below; later calls
        // reuse the template.
        if (string.IsNullOrEmpty(localizationText))
        {
            localizationText = enemiesLabel.text;
        }

        // Counts are summed per enemy id across every subwave not marked hidden. For example, one
        // subwave with 3 of an enemy and another with 2 of it plus 4 of a second enemy give two
        // lines, 5 and 4.
        Dictionary<string, int> enemyAmountBySpecieId = new Dictionary<string, int>();
        foreach(Subwave subwave in wave.subwaves)
        {
            if (subwave.subwaveDM.hideSubWaveMarker)
            {
                continue;
            }

            EnemyGroupDM enemyGroup = DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.enemyGroupsDM[subwave.subwaveDM.enemyGroupId];
            foreach (EnemyChunkDM enemyChunk in enemyGroup.enemyChunks)
            {
                string enemySpecieId = enemyChunk.enemyId;
                int enemyAmount = enemyChunk.enemyAmount;
                if (enemyAmountBySpecieId.ContainsKey(enemySpecieId))
                {
                    enemyAmountBySpecieId[enemySpecieId] += enemyAmount;
                }
                else
                {
                    enemyAmountBySpecieId.Add(enemySpecieId, enemyAmount);
                }
            }
        }

        List<string> enemyIdList = new List<string>(enemyAmountBySpecieId.Keys);
        string texto = string.Empty;
        enemiesLabel.text = string.Empty;
        for (int i = 0; i < enemyIdList.Count && i < enemyAmountBySpecieId.Count; i++)
        {
            if(i > 0)
            {
                texto += "\n";
            }

            string enemyName = enemyIdList[i];
            texto += string.Format(localizationText, ClientDataModel.current.enemiesDM[enemyName].shortName, enemyAmountBySpecieId[enemyName].ToString());
        }
        enemiesLabel.text = texto;

        SetPositions();

        Vector2 size = GetItemsSize();
        spriteBackground.height = (int)(size.y) + heightOffset;
        spriteBackground.width = (int)size.x;
    }

    /// <summary>
    /// Printed size of the enemies label plus 14 on each axis: a 100 by 40 label gives 114 by 54,
    /// and Configure then adds heightOffset to the height.
    /// </summary>
    private Vector2 GetItemsSize()
    {
        Vector2 size = Vector2.zero;
        size.y = enemiesLabel.printedSize.y + 14f;
        size.x = enemiesLabel.printedSize.x + 14f;

        return size;
    }

    /// <summary>
    /// Places the tap-again label 14 below the bottom of the enemies text, offset by the enemies
    /// label's y. With text 40 high and that label at y 10, it lands at -44.
    /// </summary>
    private void SetPositions()
    {
        float positionHeight = -enemiesLabel.printedSize.y - 7f;
        Vector3 position = tapAgainToCallLabel.gameObject.transform.localPosition;
        position.y = positionHeight - 7f;
        tapAgainToCallLabel.gameObject.transform.localPosition = position + enemiesLabel.transform.localPosition.y * Vector3.up;
    }

    void Update()
    {
        if (DisposableSingleton<WaveMarkerUI>.instance == null || DisposableSingleton<UIManager>.instance == null)
        {
            return;
        }
        WaveMarkerDisplay waveMarkerWithPreview = DisposableSingleton<WaveMarkerUI>.instance.waveMarkerWithPreview;
        if (waveMarkerWithPreview != null)
        {
            float waveSpriteBGHeight = (waveMarkerWithPreview.myCollider as BoxCollider).size.y;
            float waveSpriteHeight = (waveMarkerWithPreview.myCollider as BoxCollider).size.x;
            float widgetWidth = spriteBackground.width;
            float widgetHeight = spriteBackground.height;

            transform.position = waveMarkerWithPreview.transform.position;
            // Base offset puts the panel beside the marker: up by half the collider's y size, and
            // across by half the panel width plus half the collider's x size.
            Vector3 position = offset + Vector2.up * waveSpriteBGHeight / 2 + Vector2.right * (widgetWidth / 2 + waveSpriteHeight / 2);

            float zRotation = waveMarkerWithPreview.arrowContainer.eulerAngles.z;
            // Adding 180 degrees points opposite the arrow, and the signs of that angle's cosine
            // and sine mirror the offset into that quadrant. An arrow at 30 degrees gives 210,
            // where both signs are negative, so the panel sits down and to the left.
            float angle = (zRotation + 180) * Mathf.Deg2Rad;
            float cosSignal = Mathf.Cos(angle);
            float senSignal = Mathf.Sin(angle);
            // Arrows between 180 and 360 degrees point downward, and in that case the panel is
            // raised by its own height.
            if(zRotation > 180 && zRotation < 360)
            {
                position += widgetHeight * Vector3.up;
            }

            positioner.localPosition = Mathf.Sign(cosSignal) * position.x * Vector3.right + Mathf.Sign(senSignal) * position.y * Vector3.up;

            Camera cameraToCalculate = DisposableSingleton<UIManager>.instance.mainCamera;
            if(cameraToCalculate == null)
            {
                Log.Warning("WavePreviewController.Update: main camera is null");
                return;
            }
            // Viewport corners at the near clip plane bound the panel. Left and right edges keep
            // half its scaled width inside, and the bottom keeps its whole scaled height inside.
            // At the top, only the position itself is clamped.
            Vector3 bottomleft = cameraToCalculate.ViewportToWorldPoint(new Vector3 (0f, 0f, cameraToCalculate.nearClipPlane));
            Vector3 topright = cameraToCalculate.ViewportToWorldPoint(new Vector3 (1f, 1f, cameraToCalculate.nearClipPlane));

            Vector3 posCheck = positioner.position;

            if(posCheck.x < bottomleft.x + widgetWidth/2 * container.transform.lossyScale.x)
            {
                posCheck.x = bottomleft.x + widgetWidth / 2 * container.transform.lossyScale.x;
            }

            if (posCheck.y < bottomleft.y + widgetHeight * container.transform.lossyScale.y)
            {
                posCheck.y = bottomleft.y + widgetHeight * container.transform.lossyScale.y;
            }

            if (posCheck.x > topright.x - widgetWidth / 2 * container.transform.lossyScale.x)
            {
                posCheck.x = topright.x - widgetWidth / 2 * container.transform.lossyScale.x;
            }

            if (posCheck.y > topright.y)
            {
                posCheck.y = topright.y;
            }

            container.position = posCheck;
        }

    }

    /// <summary>
    /// WaveMarkerUI only activates the panel while a marker is selected, and a tap here calls that
    /// marker's wave early.
    /// </summary>
    public void OnClick()
    {
        DisposableSingleton<WaveMarkerUI>.instance.waveMarkerWithPreview.OnCallEarly();
    }
}
