/// <summary>
/// エフェクトの親
/// </summary>
public enum EffectParent
{
	ACTOR,
	ACTOR_RIGHT_HAND,
	WORLD
}
