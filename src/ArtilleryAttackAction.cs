/*
 * Fires a lobbed projectile at a target and applies the interaction only after the projectile
 * lands. The target's center is sampled when the attack starts and again at fire time. A bullet
 * prefab is loaded and flown to the fire-time position along an arc. ThrowParticle builds separate
 * tweens for X, Z, the rising and falling Y halves, an optional scale and an optional 2D rotation.
 * It keeps all of them paused and steps them by hand each frame with the MiniGameRealTime delta,
 * so the flight follows that clock. MovementParams holds the tuning that both the arc math and
 * Play2DProyectileRotation read.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using System;

public class ArtilleryAttackAction : RangeAttackAction {
    /// <summary>
    /// Inspector-editable tuning, filled with the defaults set in MovementParams(bool).
    /// </summary>
    public MovementParams movementParams = new MovementParams(true);

    [Serializable]
    public struct MovementParams {
        [Tooltip("amount of distance to reach to scale the current projectile 1 unit")]
        public float maxDistanceFromElevation;
        /// <summary>
        /// The arc apex rises by min + (max - min) * scale, and the result is not clamped. With the
        /// defaults 30 and 70, a 200-unit shot peaks 50 above the straight line and an 800-unit
        /// shot peaks 110.
        /// </summary>
        public float elevationMaxHeight;
        public float elevationMinHeight;
        [Tooltip("from 0 to 1. Place where the projectile reaches the top")]
        public float elevationProportionalPosition;

        [Tooltip("bullet has to be rotated in 2D?")]
        public bool use2DRotation;

        [Tooltip("2D Rotation is set using proximity from square angle? Use 2D Rotation must be set to true")]
        public bool useDynamic2DRotation;
        [Tooltip("When bullet is reaching the top and goes down, it's scaled?")]
        public bool useDynamicScale;
        /// <summary>
        /// These values are added to the Y of the local direction (0, 1, 1) to get the bullet's
        /// mid-air and final 2D angles. More negative values tilt the bullet further toward the
        /// reference frame's down. When dynamic rotation is on, they are scaled by decrementScale.
        /// </summary>
        public float midAirY2DDirectionDecrement;
        public float finalY2DDirectionDecrement;
        /// <summary>
        /// Sets every field to its default whatever the argument's value. The argument only selects
        /// this constructor over the zero-filled default struct.
        /// </summary>
        public MovementParams(bool initialize) {
            this.maxDistanceFromElevation = 400f;
            this.elevationMaxHeight = 70f;
            this.elevationMinHeight = 30f;
            this.elevationProportionalPosition = 0.4f;

            this.use2DRotation = true;
            this.useDynamic2DRotation = false;
            this.useDynamicScale = false;
            this.midAirY2DDirectionDecrement = -1f;
            this.finalY2DDirectionDecrement = -3.5f;
        }
    }

    public override IEnumerator ExecuteCoroutine(InteractTarget target, InteractExecution interactExecution) {
        // Records the target center as seen at the start of the attack in initTargetPosition,
        // before the base coroutine plays the animation and fires.
        this.initTargetPosition = this.EstimatedCenterPosition(target);
        yield return StartCoroutine(base.ExecuteCoroutine(target, interactExecution));
    }

    protected override IEnumerator OnFireCoroutine(InteractTarget target, InteractExecution interactExecution) {
        // The target center is sampled again at fire time, so the bullet flies to where the target
        // is now rather than where it was when the attack began.
        Vector3 finalPosition = this.EstimatedCenterPosition(target);
        if (MissionController.instance == null) {
            yield break;
        }
        // The flight runs on MissionController and is awaited here. When ThrowParticle stops
        // early, its coroutine simply ends, and Execute below still applies the interaction.
        yield return MissionController.instance.StartCoroutine(ThrowParticle(finalPosition, target));
        interactExecution.Execute(target, this.executioner);
    }

    private IEnumerator ThrowParticle(Vector3 targetPosition, InteractTarget target) {
        if (this == null || this.executioner == null || this.executioner.characterParticles == null) {
            Log.Error("ArtilleryAttackAction.ThrowParticle null reference (1)");
            yield break;
        }
        if(this.executioner.characterParticles.bulletProjectile == null)
        {
            Log.Error("ArtilleryAttackAction.ThrowParticle null reference (2)");
            yield break;
        }
        if(MissionController.instance == null) {
            yield break;
        }
        // The flash prefabs are read before the first yield, while executioner has just been
        // checked as non-null.
        var bulletHitFlash = executioner.characterParticles.bulletHitFlash;
        var bulletShotFlash = executioner.characterParticles.bulletShotFlash;

        // The bullet is loaded inactive under particlesContainer and switched on only after it has
        // been moved to the spawn point.
        AsyncResult<PrefabProxy> bulletAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
            prefabGameObject = executioner.characterParticles.bulletProjectile,
            activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
            parent = MissionController.instance.particlesContainer,
            timeForSelfDestruct = -1
        });
        yield return MissionController.instance.StartCoroutine(bulletAsyncResult.WaitForCompletition());
        if(bulletAsyncResult.value == null || bulletAsyncResult.value.gameObject == null || (bulletAsyncResult.value.gameObject as GameObject) == null)
        {
            Log.Error("ArtilleryAttackAction.ThrowParticle null reference (2)");
            yield break;
        }
        var bulletParticle = bulletAsyncResult.value.gameObject;
        bulletParticle.transform.position = executioner.GetRangeAttackSpawnPoint();
        bulletAsyncResult.value.Prefab.SetActive(true);

        if (MissionController.instance == null) {
            yield break;
        }
        if (bulletShotFlash != null) {
            var flashParticleAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
                prefabGameObject = bulletShotFlash,
                activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
                parent = MissionController.instance.particlesContainer,
            });
            yield return MissionController.instance.StartCoroutine(flashParticleAsyncResult.WaitForCompletition());
            if (flashParticleAsyncResult.value == null || flashParticleAsyncResult.value.gameObject == null || (flashParticleAsyncResult.value.gameObject as GameObject) == null) {
                Log.Error("ArtilleryAttackAction.ThrowParticle null reference (3)");
                yield break;
            }
            var flashParticle = flashParticleAsyncResult.value.gameObject;
            // The shot flash is spawned at the bullet's starting point.
            flashParticle.transform.position = bulletParticle.transform.position;
            flashParticleAsyncResult.value.Prefab.SetActive(true);
        }

        // totalDistance is the full 3D distance. direction keeps only the 2D projection, which is
        // used to bias the apex.
        var totalDistance = (bulletParticle.transform.position - targetPosition).magnitude;
        var direction = (targetPosition - bulletParticle.transform.position).GetPosition2D();

        // Flight time is distance over bulletSpeed: 300 units at speed 150 take 2 seconds. Every
        // tween below shares this duration.
        var totalTime = totalDistance / BridaFen.Common.Utils.NumberUtils.SecureDivisor(this.bulletSpeed, 1);
        var totalScale = totalDistance / BridaFen.Common.Utils.NumberUtils.SecureDivisor(movementParams.maxDistanceFromElevation, 1);
        // elevationFactor = p + (1 - 2p) * (0.5 + 0.5 * s), where s is direction.y over its
        // length, in [-1, 1]. With p = 0.4, a shot straight up gives 0.6, a level shot 0.5 and a
        // shot straight down 0.4, so the apex comes later when firing upward.
        var elevationFactor = movementParams.elevationProportionalPosition + ((1 - 2 * movementParams.elevationProportionalPosition)) * (0.5f + (0.5f * direction.y) / BridaFen.Common.Utils.NumberUtils.SecureDivisor(direction.magnitude, 1));

        var path = new Vector3[3];
        path[0] = bulletParticle.transform.position;
        float height = (movementParams.elevationMaxHeight - movementParams.elevationMinHeight) * totalScale + movementParams.elevationMinHeight;
        // The apex sits elevationFactor of the way along the straight line, raised by height. Only
        // its y is read by the Y tweens below.
        path[1] = Vector3.Lerp(bulletParticle.transform.position, targetPosition, elevationFactor) + Vector3.up * height;
        path[2] = targetPosition;
        
        // X and Z move linearly over the whole flight, so the horizontal motion is even and the
        // arc comes only from the separate Y tweens.
        var bulletUpTweenX = Holoville.HOTween.HOTween.To(bulletParticle.transform, totalTime, new Holoville.HOTween.TweenParms()
            .Prop("position", new Holoville.HOTween.Plugins.PlugVector3X(targetPosition.x))
            .Ease(Holoville.HOTween.EaseType.Linear)
            .Pause());
        var bulletUpTweenZ = Holoville.HOTween.HOTween.To(bulletParticle.transform, totalTime, new Holoville.HOTween.TweenParms()
            .Prop("position", new Holoville.HOTween.Plugins.PlugVector3Z(targetPosition.z))
            .Ease(Holoville.HOTween.EaseType.Linear)
            .Pause());


        // Y rises to the apex with EaseOutQuad, slowing near the top, then drops with EaseInQuad,
        // speeding up on the way down. The two durations add up to totalTime, so Y finishes
        // together with X and Z.
        var seq = new Holoville.HOTween.Sequence();
        seq.Append(Holoville.HOTween.HOTween.To(bulletParticle.transform, totalTime * elevationFactor, new Holoville.HOTween.TweenParms()
            .Prop("position", new Holoville.HOTween.Plugins.PlugVector3Y(path[1].y))
            .Ease(Holoville.HOTween.EaseType.EaseOutQuad)));
        seq.Append(Holoville.HOTween.HOTween.To(bulletParticle.transform, totalTime * (1-elevationFactor), new Holoville.HOTween.TweenParms()
            .Prop("position", new Holoville.HOTween.Plugins.PlugVector3Y(targetPosition.y))
            .Ease(Holoville.HOTween.EaseType.EaseInQuad)));


        // Every tween is paused so HOTween does not advance it on its own; the loop below steps
        // each one manually.
        seq.Pause();

        Holoville.HOTween.Tweener scaleTweener = null;
        if(movementParams.useDynamicScale) {
            // The scale path runs 0 → totalScale → 0, so the bullet is largest at mid-flight. The
            // middle point is built from a Vector2, so its z is 0.
            var lstScale = new List<Vector3>();
            lstScale.Add(new Vector3(0, 0, 0));
            lstScale.Add(Vector2.one * totalScale);
            lstScale.Add(new Vector3(0, 0, 0));
            scaleTweener = Holoville.HOTween.HOTween.To(bulletParticle.transform, totalTime, new Holoville.HOTween.TweenParms()
                .Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(lstScale.ToArray()))
                .Pause());
        }

        Holoville.HOTween.Tweener rotation2DTweener = null;
        if (movementParams.use2DRotation) {
            rotation2DTweener = Play2DProyectileRotation(totalTime, bulletParticle, targetPosition);
            rotation2DTweener.Pause();
        }

        // The loop runs until X and Z finish, stepping every tween each frame with the same
        // MiniGameRealTime delta. Pausing or slowing that clock therefore pauses or slows the
        // flight. If MiniGameRealTime disappears, the coroutine ends here.
        while (!bulletUpTweenX.isComplete || !bulletUpTweenZ.isComplete) {
            if(BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance == null) {
                yield break;
            }
            var currentDeltaTime = BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance.deltaTime;
            bulletUpTweenX.Update(currentDeltaTime);
            bulletUpTweenZ.Update(currentDeltaTime);
            seq.Update(currentDeltaTime);
            if (scaleTweener != null) {
                scaleTweener.Update(currentDeltaTime);
            }
            if (rotation2DTweener != null) {
                rotation2DTweener.Update(currentDeltaTime);
            }
            yield return null;
        }
        // After landing, the Y sequence, scale and rotation tweens are killed. X and Z are already
        // complete at this point.
        seq.Kill();
        if (scaleTweener != null) {
            scaleTweener.Kill();
        }
        if (rotation2DTweener != null) {
            rotation2DTweener.Kill();
        }
        if(AssetFactory.instance == null || MissionController.instance == null) {
            yield break;
        }
        if (bulletHitFlash != null) {
            var hitParticlesAsyncResult = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
                prefabGameObject = bulletHitFlash,
                activeState = AssetFactory.AssetFactoryParams.ActiveState.Innactive,
                parent = MissionController.instance.particlesContainer,
            });

            yield return MissionController.instance.StartCoroutine(hitParticlesAsyncResult.WaitForCompletition());
            var hitParticles = hitParticlesAsyncResult.value.gameObject;
			// The hit flash appears at the landing point, offset 0.5 along -Vector3.forward.
			hitParticles.gameObject.transform.position = bulletParticle.transform.position - Vector3.forward * 0.5f;
            hitParticlesAsyncResult.value.Prefab.SetActive(true);
        }

        if (bulletParticle != null) {
            // The bullet object is destroyed once the hit flash has been placed.
            GameObject.Destroy(bulletParticle);
        }
    }

    /// <summary>
    /// Sets the bullet's Z rotation to the launch angle right away. It then returns a tween to the
    /// mid-air angle over half the flight, whose OnComplete starts a second tween to the final
    /// angle over the other half. That second tween is not returned, so the caller's manual Update
    /// and Kill do not reach it, and it advances on HOTween's own update.
    /// </summary>
    private Holoville.HOTween.Tweener Play2DProyectileRotation(float totalTime, GameObject bulletToRotate, Vector3 targetPosition) {
        Transform executionerTransform = null;
        GameObject fakeTransform = null;
        // Angles are measured in a reference frame. For a tower this is its turret top; otherwise
        // it is a temporary object at the spawn point looking at the target.
        if (this.executioner is TowerEntity) {
           
            executionerTransform = ((executioner.assetController as Turret3DAssetController).turretTop).transform;
        }
        else {
            fakeTransform = new GameObject ("forTransformDirection_");
            fakeTransform.transform.position = executioner.GetRangeAttackSpawnPoint();
            fakeTransform.transform.LookAt(targetPosition);

            executionerTransform = fakeTransform.transform;
        }

        float decrementScale = 1;
        // Local (0, 1, 1) is the launch direction, 45° up from the frame's forward. Its world x
        // and y give the initial 2D angle in degrees, in the range (-180, 180].
        var projectileVector = executionerTransform.TransformDirection(new Vector3(0, 1, 1));
        var initialAngle = Mathf.Atan2(projectileVector.y, projectileVector.x) * Mathf.Rad2Deg;

        if (movementParams.useDynamic2DRotation) {
            // Folds the angle into its distance from the horizontal axis, 0 to 90: 30° stays 30,
            // 200° becomes 20, and 300° and 120° both become 60. decrementScale is 1 minus that
            // value over 90, so a level launch keeps the full decrements and a vertical one gets
            // none.
            float boundedYCoord = initialAngle > 0 ? initialAngle : initialAngle + 360;
            if (boundedYCoord >= 270) {
                boundedYCoord = 90 - (boundedYCoord - 270);
            } else if (boundedYCoord >= 180) {
                boundedYCoord -= 180;
            }
            if (boundedYCoord >= 90) {
                boundedYCoord = 90 - (boundedYCoord - 90);
            }
            float decrementNormalizedFactor = boundedYCoord * 1f / 90f;
            decrementScale = 1 - decrementNormalizedFactor;
        }

        // Example with the defaults and a 30° launch: decrementScale 2/3 gives -0.667 and -2.333.
        // The local directions become (0, 0.333, 1) and (0, -1.333, 1), so by the end the bullet
        // is tilted below level.
        var midAirY2DDirectionDecrement = this.movementParams.midAirY2DDirectionDecrement * decrementScale;
        var finalY2DDirectionDecrement = this.movementParams.finalY2DDirectionDecrement * decrementScale;

        var midAirTransformDirection = executionerTransform.TransformDirection(new Vector3(0, 1 + midAirY2DDirectionDecrement, 1));
        var finalTransformDirection = executionerTransform.TransformDirection(new Vector3(0, 1 + finalY2DDirectionDecrement, 1));
       

        var midAirAngle = Mathf.Atan2(midAirTransformDirection.y, midAirTransformDirection.x) * Mathf.Rad2Deg;
        var finalAngle = Mathf.Atan2(finalTransformDirection.y, finalTransformDirection.x) * Mathf.Rad2Deg;

        // All rotations use only Z, so the bullet turns within the XY plane.
        bulletToRotate.transform.rotation = Quaternion.Euler(new Vector3(0, 0, initialAngle));
        var rotation = new Quaternion[2];
        rotation[0] = Quaternion.Euler(new Vector3(0, 0, midAirAngle));
        rotation[1] = Quaternion.Euler(new Vector3(0, 0, finalAngle));

        var rotationTweener = Holoville.HOTween.HOTween.To(bulletToRotate.transform, totalTime*0.5f, new Holoville.HOTween.TweenParms()
            .Prop("rotation", new Holoville.HOTween.Plugins.PlugQuaternion(rotation[0], Holoville.HOTween.EaseType.Linear, false))
            .OnComplete(() => {
                Holoville.HOTween.HOTween.To(bulletToRotate.transform, totalTime * 0.5f, new Holoville.HOTween.TweenParms()
                    .Prop("rotation", new Holoville.HOTween.Plugins.PlugQuaternion(rotation[1], Holoville.HOTween.EaseType.Linear, false)));
            }));

        // The temporary frame is destroyed once the directions have been computed from it.
        if (fakeTransform != null) {
            GameObject.Destroy(fakeTransform);
        }

        return rotationTweener;
    }
}
