using UnityEngine;

/// <summary>
/// キャラクター選択一覧
/// </summary>
public class CharacterListMenu : MonoBehaviour
{
	public void InitMenu(GameObject parent, ActorName[] partyActor, ActorName nowActor)
	{
	}
}
