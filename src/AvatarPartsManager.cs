/// <summary>
/// アバターパーツの管理
/// </summary>
public class AvatarPartsManager : LoadingManager<AvatarPartsManager>
{
}
