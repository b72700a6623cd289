/// <summary>
/// Freezes the character in place: it neither moves nor attacks while frozen. Each freeze holds the
/// character once in frozenCounter and lets go of it when it ends, so overlapping freezes keep it
/// frozen until the last one ends.
/// </summary>
public class FrozenEffectStatusComponent : EffectStatusComponent
{
	private bool isHolding;

	public override void Execute()
	{
		base.Execute();

		characterEntity.frozenCounter++;
		isHolding = true;
	}

	protected override void OnDestroy()
	{
		if (isHolding && characterEntity != null)
		{
			characterEntity.frozenCounter--;
			isHolding = false;
		}

		base.OnDestroy();
	}
}
