/// <summary>
/// アクターの種類
/// </summary>
public enum ActorType
{
	PLAYER_BULLET
}
