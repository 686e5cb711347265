/// <summary>
/// レシピの管理
/// </summary>
public class RecipeManager : LoadingManager<RecipeManager>
{
}
