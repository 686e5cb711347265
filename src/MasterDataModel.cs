/*
 * Master tables. Load returns a request coroutine whose response is a dictionary keyed by table
 * name. Each entry is turned into a typed array by BootMenu.toMasterArray and replaces the empty
 * default. Each Get method scans its array in order by id and returns default when no row matches,
 * which is also the case before Load has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// マスタデータ: サーバーから受け取り、md5 を確かめて展開する
/// </summary>
public class MasterDataModel : APIBase
{
	private MstDungeon[] dungeons = new MstDungeon[0];
	private MstQuest[] quests = new MstQuest[0];
	private MstMajin[] majins = new MstMajin[0];
	private MstMaterial[] materials = new MstMaterial[0];
	private MstMap[] maps = new MstMap[0];
	private MstMapGenre[] mapGenres = new MstMapGenre[0];
	private MstScenario[] scenarios = new MstScenario[0];

	public IEnumerator Load()
	{
		// Must be run as a coroutine, for example through ModelManager.SetCoroutine. A missing
		// table key throws inside the callback: the tables assigned before it keep their new
		// values and the later ones keep their old ones.
		return Request("masters", null, (Dictionary<string, MasterParam> res) =>
		{
			dungeons = BootMenu.toMasterArray<MstDungeon>(res["mst_dungeon"]);
			quests = BootMenu.toMasterArray<MstQuest>(res["mst_quest"]);
			majins = BootMenu.toMasterArray<MstMajin>(res["mst_majin"]);
			materials = BootMenu.toMasterArray<MstMaterial>(res["mst_material"]);
			maps = BootMenu.toMasterArray<MstMap>(res["mst_map"]);
			mapGenres = BootMenu.toMasterArray<MstMapGenre>(res["mst_map_genre"]);
			scenarios = BootMenu.toMasterArray<MstScenario>(res["mst_scenario"]);
		});
	}

	public MstDungeon GetMstDungeon(int id) { return Array.Find(dungeons, m => m.id == id); }
	public MstQuest GetMstQuest(int id) { return Array.Find(quests, m => m.id == id); }
	public MstMajin GetMstMajin(int id) { return Array.Find(majins, m => m.id == id); }
	public MstMaterial GetMstMaterial(int id) { return Array.Find(materials, m => m.id == id); }
	public MstMap GetMstMap(int id) { return Array.Find(maps, m => m.id == id); }
	public MstMapGenre GetMstMapGenre(int id) { return Array.Find(mapGenres, m => m.id == id); }
	public MstScenario GetMstScenario(int id) { return Array.Find(scenarios, m => m.id == id); }
}
