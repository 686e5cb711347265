/*
 * Plays the boot scene and checks the logo, notice and title sequence, the review-mode object,
 * agreement and registration, and the contact and delete-data buttons. Start resets the engine,
 * writes the private static firstLoad through reflection and asks UIManager for BootMenu, so each
 * call acts like a new launch inside one process. Only firstLoad true shows the logos and the
 * notice. At finds objects under Screen/BootMenu. Sound and URL calls are read from Out and web
 * calls from Log, while Engine.Run advances time.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BootMenuTests : GameTest
{
	const string B = "Screen/BootMenu/";

	/// <summary>A new start of the game: firstLoad is a static that lasts as long as the process.</summary>
	static void Start(bool firstLoad)
	{
		Engine.Reset();
		// firstLoad is private and static, so reflection is the only way to set it. The voice
		// rotation checked in the first test also carries over from one start to the next.
		typeof(BootMenu).GetField("firstLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, firstLoad);
		UIManager.NextScene("BootMenu");
	}

	/// <summary>
	/// The null-conditional returns null instead of throwing for a path not built yet, which
	/// RunToHome relies on while it polls.
	/// </summary>
	static GameObject At(string path) { return UIManager.Instance.transform.Find(path)?.gameObject; }
	static float Alpha(string name) { return At(B + name).GetComponent<UIRect>().alpha; }

	/// <summary>The title without the logos, and a tap on the start button.</summary>
	static void TapStart()
	{
		// false skips the logos and the notice, and two seconds are enough for the start button to
		// accept a tap.
		Start(false);
		Engine.Run(2);
		Tap(B + "TouchLabel/StartButton");
		Engine.Run(0.5f);
	}

	static void RunToHome() { RunUntil(() => At("Screen/HomeMenu") != null); }

	[Fact]
	public void LogosNoticeAndTitlePlayWithTheVoiceRotationThatTheNextStartContinues()
	{
		Start(true);
		// With logos, the first logo is fully shown by 2 s and the second by 5 s. At 8.5 s the
		// notice is up while the touch label waits. By 14.5 s the title shows with the version
		// label, the title BGM and a fourth voice line.
		Engine.Run(2);
		Assert.Equal(1f, Alpha("ElsanorLogo"));
		Assert.Contains("Sound: SystemVoice/alber_sys_00001_00 volume 1 delay 0.2", Out.ToString());
		Engine.Run(3);
		Assert.Equal(0f, Alpha("ElsanorLogo"));
		Assert.Equal(1f, Alpha("ValnovanLogo"));
		Assert.Contains("SystemVoice/alber_sys_00003_00", Out.ToString());
		Engine.Run(3.5f);
		Assert.Equal(1f, Alpha("Notice"));
		Assert.False(At(B + "TouchLabel").activeSelf);
		Engine.Run(6);
		Assert.False(At(B + "Notice").activeSelf);
		Assert.True(At(B + "TouchLabel").activeSelf);
		Assert.Equal("Ver 1.0.14", Label(B + "LabelFrame/ApiLabel"));
		Assert.Contains("Sound: BGM/title", Out.ToString());
		Assert.Contains("Sound: SystemVoice/alber_sys_00004_00 volume 1 delay 1", Out.ToString());

		// the next start goes on with the rotation; a touch during the notice jumps to the title
		Start(true);
		// After 8.5 s the logo voices already come from the next entry of the rotation.
		Engine.Run(8.5f);
		Assert.Contains("SystemVoice/dasen_sys_00001_00", Out.ToString());
		Assert.Contains("SystemVoice/dasen_sys_00003_00", Out.ToString());
		// A press and release during the notice jump straight to the title within a second.
		Engine.PressMouse(true);
		Engine.PressMouse(false);
		Engine.Run(1);
		Assert.False(At(B + "Notice").activeSelf);
		Assert.True(At(B + "TouchLabel").activeSelf);
	}

	[Fact]
	public void TheReviewModeObjectShowsUnlessTheStatusIsTwoOrTheRequestFails()
	{
		const string target = B + "TouchLabel/ReviewModeTarget";
		Start(false);
		Engine.Run(2);
		Assert.True(At(target).activeSelf);

		string server = CopyGameServer();
		// A status of 2 in version_info hides the review-mode object, and removing the file makes
		// the request fail, which hides it as well.
		File.WriteAllText(Path.Combine(server, "version_info"), "{\"id\": 1, \"name\": \"1.0.14\", \"status\": 2, \"parameter\": \"\"}");
		Start(false);
		Engine.Run(2);
		Assert.False(At(target).activeSelf);

		File.Delete(Path.Combine(server, "version_info"));
		Start(false);
		Engine.Run(2);
		Assert.False(At(target).activeSelf);
	}

	[Fact]
	public void ANewPlayerAgreesRegistersAndLoadsToHomeMenu()
	{
		TapStart();
		Tap("Overlay/AgreementMenu/AgreeButton");
		Engine.Run(0.5f);
		// The name field is prefilled with the default name before the test replaces it.
		var name = Find<UIInput>("Overlay/UserRegistrationMenu/NameInput");
		Assert.Equal("マスター", name.value);
		name.value = "アリス";
		Tap("Overlay/UserRegistrationMenu/DecideButton");
		var gauge = At(B + "Gauge/NowGaugeLabel").GetComponent<UILabel>();
		// The gauge label is fetched before its parent turns active. RunUntil waits for loading to
		// start and RunToHome waits for HomeMenu, by which point the gauge reads 100%.
		RunUntil(() => At(B + "Gauge").activeSelf);
		RunToHome();
		Assert.Equal("100%", gauge.text);
		Assert.Equal("7c9e6679-7425-40de-944b-e07fc1f90ae7", MenuDataModel.Instance.LoadData<UserData>("UserData").guid);
		Assert.Equal("u1001", ModelManager.UserDataModel.uParam.id);
		Assert.Equal(0, At("Overlay").transform.childCount);
		Assert.Contains("WWW: http://api.example/register name=アリス", Log.ToString());
		Assert.Equal("QX7K2D9", PlayerPrefs.GetString("inviteCode_For_ContactUs", ""));
	}

	[Fact]
	public void DecliningEnablesStartAgainAndAReturningPlayerGoesStraightToLoading()
	{
		TapStart();
		Tap("Overlay/AgreementMenu/DeclineButton");
		// Declining lifts the button mask at once, without any time passing, so the start button
		// works again.
		Assert.False(At(B + "ButtonMask").activeSelf);
		Tap(B + "TouchLabel/StartButton");
		Engine.Run(0.5f);
		Assert.NotNull(At("Overlay/AgreementMenu"));

		// a returning player is asked again until the terms are agreed to, then goes straight to loading
		var data = new UserData { guid = "7c9e6679-7425-40de-944b-e07fc1f90ae7" };
		MenuDataModel.Instance.SaveData("UserData", ref data);
		TapStart();
		Tap("Overlay/AgreementMenu/DeclineButton");
		TapStart();
		Tap("Overlay/AgreementMenu/AgreeButton");
		RunToHome();
		TapStart();
		Assert.Null(At("Overlay/AgreementMenu"));
		RunToHome();
		Assert.Equal(30, ModelManager.UserDataModel.stamina);

		// a tutorial saved as running opens its screen instead
		PlayerPrefs.SetString("TutorialScene", "TutorialMenu");
		TapStart();
		RunUntil(() => At("Screen/TutorialMenu") != null);
	}

	[Fact]
	public void ContactMailsTheInviteCodeAndDeleteDataBringsBackTheAgreement()
	{
		var data = new UserData { guid = "7c9e6679-7425-40de-944b-e07fc1f90ae7" };
		MenuDataModel.Instance.SaveData("UserData", ref data);
		// Config version and invite code are saved before Start, and the mail below shows the boot
		// menu uses that code.
		Config.version = 3;
		Config.inviteCode_For_ContactUs = "QX7K2D9";
		Config.SaveConfig();
		Start(false);
		Engine.Run(2);
		Tap(B + "TouchLabel/ContactButton");
		Tap("Overlay/PopUpSelectMenu/YesButton");
		// The subject and body are percent-encoded, and the body carries the invite code between
		// encoded line feeds.
		Assert.Contains("OpenURL: mailto:support@contact.example?subject=%E3%81%8A%E5%95%8F", Out.ToString());
		Assert.Contains("%0AQX7K2D9%0A", Out.ToString());

		// After deleting data, the next start asks for agreement again, as it would for a new
		// player.
		Tap(B + "TouchLabel/DeleteDataButton");
		TapStart();
		Assert.NotNull(At("Overlay/AgreementMenu"));
	}
}
