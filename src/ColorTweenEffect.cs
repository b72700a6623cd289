using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <summary>
/// Runs in edit mode too, so Start and OnDestroy also fire outside play mode.
/// </summary>
[ExecuteInEditMode]
public class ColorTweenEffect : MonoBehaviour
{
    // component values
    private CharacterEntity _characterEntity;
    private List<Tweener> tweenerList = new List<Tweener>();

    private Color _targetColor = Color.white;

    public CharacterEntity characterEntity
    {
        get { return _characterEntity; }
        set { _characterEntity = value; }
    }

    public Color targetColor
    {
        get { return _targetColor; }
        set { _targetColor = value; }
    }

    // Unity methods
    void Start()
    {
        Character3DAssetController chAssetController = characterEntity.assetController as Character3DAssetController;
        if (chAssetController == null) {
            return;
        }

        foreach(SkinnedMeshRenderer smr in chAssetController.meshes) {
            // process materials in modelo render
            foreach(Material myMaterial in smr.renderer.materials) {
                // search shader for only affected materials
                if (!myMaterial.HasProperty("_AdditiveColor")) {
                    // Materials without the property are skipped; the scan goes on to the rest.
                    continue;
                }
                // Loops forever as a yoyo every 0.3 s toward a third of targetColor; the tweens
                // last until OnDestroy kills them.
                tweenerList.Add(HOTween.To(myMaterial, 0.3f, new TweenParms().Prop("color", new PlugSetColor(targetColor/3).Property("_AdditiveColor")).Loops(-1, LoopType.Yoyo)));
            }
        }
    }

    void OnDestroy()
    {
        foreach (Tweener tween in tweenerList)
        {
            tween.Kill();
        }
        tweenerList.Clear();

        // As in Start, a non-3D asset controller leaves nothing to reset.
        Character3DAssetController chAssetController = characterEntity.assetController as Character3DAssetController;
        if (chAssetController == null) {
            return;
        }
        foreach(SkinnedMeshRenderer smr in chAssetController.meshes) {
            // process materials in modelo render
            foreach(Material myMaterial in smr.renderer.materials) {
                // search shader for only affected materials
                if (!myMaterial.HasProperty("_AdditiveColor")) {
                    continue;
                }
                // Black is the neutral value for an additive colour, which removes the tint.
                myMaterial.SetColor("_AdditiveColor", Color.black);
            }
        }
    }
}
