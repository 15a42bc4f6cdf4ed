/*
 * Two menu components drive the main menu. MPSetup edits the local hotseat multiplayer settings
 * (player count, attempts per level and which level set to play), keeps them in PlayerPrefs and
 * shows a localized description for each. NewGame fills in the new-game screen, builds the Iron
 * mode level mask in Globals once, and starts a single-player, Iron or multiplayer run. Both pick
 * text from the current language with if/else chains over six languages, so any other language
 * leaves the existing text unchanged. The chosen settings reach gameplay through PlayerPrefs and
 * static fields on Globals.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MPSetup : MonoBehaviour
{
	private MenuInteract MI;
	/// <summary>
	/// Level sets loaded from the Resources "MP" folder. The PlayerPrefs key "MpLevels" holds an
	/// index into this array.
	/// </summary>
	private MPInfo[] MPI;
	public Text DescText;
	public Text Text_Players;
	public Text Text_Attempts;
	public Text Text_Levels;
	private string lvlstring;

	private void Start()
	{
		MI = GetComponent<MenuInteract>();
		// Start replaces whatever Text was assigned in the inspector with the first child of each
		// named button. DescText is not looked up, so it must be assigned in the inspector.
		Text_Players = GameObject.Find("Button-Players").transform.GetChild(0).GetComponent<Text>();
		Text_Attempts = GameObject.Find("Button-Attempts").transform.GetChild(0).GetComponent<Text>();
		Text_Levels = GameObject.Find("Button-Levels").transform.GetChild(0).GetComponent<Text>();
		// This load must come before SetLevels, which indexes MPI.
		MPI = Resources.LoadAll("MP", typeof(MPInfo)).Cast<MPInfo>().ToArray();
		// On first run the defaults are 2 players, 3 attempts and set 0. Writing the saved values
		// back also refreshes the labels and fills Globals.MPlvls for the selected set.
		SetPlayers(PlayerPrefs.GetInt("MpPlayers", 2));
		SetAttempts(PlayerPrefs.GetInt("MpAttempts", 3));
		SetLevels(PlayerPrefs.GetInt("MpLevels", 0));
		// 0 matches no specific case in SetDesc, so the welcome text is shown.
		SetDesc(0);
	}

	/// <summary>
	/// An argument of 0 steps down and 1 steps up, kept within 2..100; any other value does
	/// nothing. For example, at 100 pressing up leaves the count at 100. Only this stepping keeps
	/// the range, because SetPlayers stores whatever it is given.
	/// </summary>
	public void Players(int i)
	{
		int players = PlayerPrefs.GetInt("MpPlayers");
		if (i == 0 && players != 2)
		{
			SetPlayers(players - 1);
		}
		else if (i == 1 && players != 100)
		{
			SetPlayers(players + 1);
		}
	}

	public void SetPlayers(int i)
	{
		PlayerPrefs.SetInt("MpPlayers", i);
		Text_Players.text = PlayerPrefs.GetInt("MpPlayers").ToString();
	}

	/// <summary>
	/// Same stepping scheme as Players, kept within 1..10.
	/// </summary>
	public void Attempts(int i)
	{
		int attempts = PlayerPrefs.GetInt("MpAttempts");
		if (i == 0 && attempts != 1)
		{
			SetAttempts(attempts - 1);
		}
		else if (i == 1 && attempts != 10)
		{
			SetAttempts(attempts + 1);
		}
	}

	public void SetAttempts(int i)
	{
		PlayerPrefs.SetInt("MpAttempts", i);
		Text_Attempts.text = PlayerPrefs.GetInt("MpAttempts").ToString();
	}

	/// <summary>
	/// Steps the set index within 0..MPI.Length-1, then always shows the list of levels in the
	/// current set, even when the step was blocked at a limit.
	/// </summary>
	public void Levels(int i)
	{
		int levels = PlayerPrefs.GetInt("MpLevels");
		if (i == 0 && levels != 0)
		{
			SetLevels(levels - 1);
		}
		else if (i == 1 && levels != MPI.Length - 1)
		{
			SetLevels(levels + 1);
		}
		// Case 3 of SetDesc reads the index back from PlayerPrefs, so it must run after the
		// SetLevels call above.
		SetDesc(3);
	}

	/// <summary>
	/// The index must already be valid for MPI, since no bounds check is made here.
	/// </summary>
	public void SetLevels(int i)
	{
		PlayerPrefs.SetInt("MpLevels", i);
		// The label first shows the numeric index. It is overwritten by the localized set name
		// below, so the number remains only for languages not listed.
		Text_Levels.text = PlayerPrefs.GetInt("MpLevels").ToString();

		MPInfo info = MPI[i];
		// A new array each call fully replaces the previous selection's level numbers.
		Globals.MPlvls = new int[info.Levels.Length];
		for (int b = 0; b < info.Levels.Length; b++)
		{
			// Each level asset's name must be an integer string or int.Parse throws. For example,
			// assets named "4" and "7" give MPlvls {4, 7}.
			Globals.MPlvls[b] = int.Parse(info.Levels[b].name);
		}

		SystemLanguage lang = MultiLanguageManager.GetCurrentLanguage();
		if (lang == SystemLanguage.English)
		{
			Text_Levels.text = info.NameENG;
		}
		else if (lang == SystemLanguage.Swedish)
		{
			Text_Levels.text = info.NameSWE;
		}
		else if (lang == SystemLanguage.Finnish)
		{
			Text_Levels.text = info.NameFIN;
		}
		else if (lang == SystemLanguage.Korean)
		{
			Text_Levels.text = info.NameKOR;
		}
		else if (lang == SystemLanguage.ChineseSimplified)
		{
			Text_Levels.text = info.NameCHI;
		}
		else if (lang == SystemLanguage.French)
		{
			Text_Levels.text = info.NameFRA;
		}
	}

	/// <summary>
	/// Selects the description by i: 1 players help, 2 attempts help, 3 contents of the chosen
	/// level set, 10 a summary of all settings, and anything else the welcome text.
	/// </summary>
	public void SetDesc(int i)
	{
		SystemLanguage lang = MultiLanguageManager.GetCurrentLanguage();

		if (i == 1)
		{
			if (lang == SystemLanguage.English)
			{
				DescText.text = "Set the number of players. \n\n(2-100)";
			}
			else if (lang == SystemLanguage.Swedish)
			{
				DescText.text = "Välj antalet spelare. \n\n(2-100)";
			}
			else if (lang == SystemLanguage.Finnish)
			{
				DescText.text = "Aseta pelaajamäärä.\n\n(2-100)";
			}
			else if (lang == SystemLanguage.Korean)
			{
				DescText.text = "플레이어 수를 설정합니다.\n\n(2-100)";
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				DescText.text = "设置玩家数量。\n\n(2-100)";
			}
			else if (lang == SystemLanguage.French)
			{
				DescText.text = "Indiquez le nombre de joueurs. \n\n(2-100)";
			}
		}
		else if (i == 2)
		{
			if (lang == SystemLanguage.English)
			{
				DescText.text = "Set the number attempts each player gets per level.\n\n(1-10)";
			}
			else if (lang == SystemLanguage.Swedish)
			{
				DescText.text = "Välj antalet försök varje spelare får per nivå.\n\n(1-10)";
			}
			else if (lang == SystemLanguage.Finnish)
			{
				DescText.text = "Aseta kuinka monta yritystä joka pelaajalla on per kenttä.\n\n(1-10)";
			}
			else if (lang == SystemLanguage.Korean)
			{
				DescText.text = "레벨마다 각 플레이어의 시도 횟수를 설정합니다.\n\n(1-10)";
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				DescText.text = "设置每个玩家每关可用的尝试次数。\n\n(1-10)";
			}
			else if (lang == SystemLanguage.French)
			{
				DescText.text = "Indiquez le nombre de tentatives que chaque joueur dispose par niveau.\n\n(1-10)";
			}
		}
		else if (i == 3)
		{
			// The field is cleared so repeated calls do not keep appending. Each name is prefixed
			// with a newline, so a set with levels "A" and "B" shows as the header followed by "A"
			// and "B" on their own lines.
			lvlstring = "";
			if (lang == SystemLanguage.English)
			{
				MPInfo info = MPI[PlayerPrefs.GetInt("MpLevels")];
				foreach (LevelInfo level in info.Levels)
				{
					lvlstring = lvlstring + "\n" + level.NameENG;
				}
				DescText.text = "'" + info.NameENG + "' includes: " + lvlstring;
			}
			else if (lang == SystemLanguage.Swedish)
			{
				MPInfo info = MPI[PlayerPrefs.GetInt("MpLevels")];
				foreach (LevelInfo level in info.Levels)
				{
					lvlstring = lvlstring + "\n" + level.NameSWE;
				}
				DescText.text = "'" + info.NameSWE + "' innehåller: " + lvlstring;
			}
			else if (lang == SystemLanguage.Finnish)
			{
				MPInfo info = MPI[PlayerPrefs.GetInt("MpLevels")];
				foreach (LevelInfo level in info.Levels)
				{
					lvlstring = lvlstring + "\n" + level.NameFIN;
				}
				DescText.text = "'" + info.NameFIN + "' sisältää: " + lvlstring;
			}
			else if (lang == SystemLanguage.Korean)
			{
				MPInfo info = MPI[PlayerPrefs.GetInt("MpLevels")];
				foreach (LevelInfo level in info.Levels)
				{
					lvlstring = lvlstring + "\n" + level.NameKOR;
				}
				DescText.text = "'" + info.NameKOR + "' : " + lvlstring;
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				MPInfo info = MPI[PlayerPrefs.GetInt("MpLevels")];
				foreach (LevelInfo level in info.Levels)
				{
					lvlstring = lvlstring + "\n" + level.NameCHI;
				}
				DescText.text = "'" + info.NameCHI + "' : " + lvlstring;
			}
			else if (lang == SystemLanguage.French)
			{
				MPInfo info = MPI[PlayerPrefs.GetInt("MpLevels")];
				foreach (LevelInfo level in info.Levels)
				{
					lvlstring = lvlstring + "\n" + level.NameFRA;
				}
				DescText.text = "'" + info.NameFRA + "' contient: " + lvlstring;
			}
		}
		else if (i == 10)
		{
			// The summary reads every value back from PlayerPrefs rather than from the labels, so
			// it shows what is actually stored.
			if (lang == SystemLanguage.English)
			{
				DescText.text = "Game settings:\nPlayers: " + PlayerPrefs.GetInt("MpPlayers").ToString()
					+ "\nAttempts: " + PlayerPrefs.GetInt("MpAttempts").ToString()
					+ "\nLevels: " + MPI[PlayerPrefs.GetInt("MpLevels")].NameENG;
			}
			else if (lang == SystemLanguage.Swedish)
			{
				DescText.text = "Match inställningar:\nSpelare: " + PlayerPrefs.GetInt("MpPlayers").ToString()
					+ "\nFörsök: " + PlayerPrefs.GetInt("MpAttempts").ToString()
					+ "\nNivåer: " + MPI[PlayerPrefs.GetInt("MpLevels")].NameSWE;
			}
			else if (lang == SystemLanguage.Finnish)
			{
				DescText.text = "Peliasetukset:\nPelaajat: " + PlayerPrefs.GetInt("MpPlayers").ToString()
					+ "\nYrityksiä per kenttä: " + PlayerPrefs.GetInt("MpAttempts").ToString()
					+ "\nKentät: " + MPI[PlayerPrefs.GetInt("MpLevels")].NameFIN;
			}
			else if (lang == SystemLanguage.Korean)
			{
				DescText.text = "게임 설정:\n플레이어 수: " + PlayerPrefs.GetInt("MpPlayers").ToString()
					+ "\n시도 횟수/레벨: " + PlayerPrefs.GetInt("MpAttempts").ToString()
					+ "\n레벨: " + MPI[PlayerPrefs.GetInt("MpLevels")].NameKOR;
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				DescText.text = "游戏设置：\n玩家： " + PlayerPrefs.GetInt("MpPlayers").ToString()
					+ "\n尝试次数/关卡： " + PlayerPrefs.GetInt("MpAttempts").ToString()
					+ "\n关卡： " + MPI[PlayerPrefs.GetInt("MpLevels")].NameCHI;
			}
			else if (lang == SystemLanguage.French)
			{
				DescText.text = "Options de partie:\nJoueurs: " + PlayerPrefs.GetInt("MpPlayers").ToString()
					+ "\nTentatives: " + PlayerPrefs.GetInt("MpAttempts").ToString()
					+ "\nNiveaux: " + MPI[PlayerPrefs.GetInt("MpLevels")].NameFRA;
			}
		}
		else
		{
			if (lang == SystemLanguage.English)
			{
				DescText.text = "Welcome to the Local Hotseat Multiplayer mode. It works like this: each player gets a certain number of attempts to complete a level, then passes the controller to the next player.\n\nLet's start by setting up the game.";
			}
			else if (lang == SystemLanguage.Swedish)
			{
				DescText.text = "Välkommen till Lokala Hotseat Flerspelarläget. It funkar så här: var spelare får ett visst antal försök att klara varja nivå, sedan skickar hen kontrollen till nästa spelare. \n\nVi börjar med inställningarna för spelet.";
			}
			else if (lang == SystemLanguage.Finnish)
			{
				DescText.text = "Tervetuloa paikalliseen hotseat moninpelimuotoon. Moninpelissä joka pelaajalla on määrätty määrä yrityksiä kentän läpäisyyn. Tämän jälkeen pelaaja antaa ohjaimen seuraavalle pelaajalle. Aloitetaan asettelemalla pelin asetukset.";
			}
			else if (lang == SystemLanguage.Korean)
			{
				DescText.text = "로컬 핫시트 멀티 플레이어 모드에 참여하신 것을 환영합니다. 각 플레이어는 레벨을 완료할 수 있는 특정 시도 횟수를 정한 후, 다음 플레이어에게 컨트롤러를 넘깁니다. 먼저 게임 설정을 시작해봅시다.";
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				DescText.text = "欢迎来到本地多人热座模式。其运作原理如下：每个玩家在特定的尝试次数内完成一个关卡，然后将控制器传递给下一个玩家。我们先开始设置游戏吧。";
			}
			else if (lang == SystemLanguage.French)
			{
				DescText.text = "Bienvenue dans le mode Multijoueur Local (HotSeat).Chaque joueur dispose d'un certain nombre de tentatives pour terminer un niveau, puis celui-ci passe la manette au joueur suivant. Commençons par configurer la partie.";
			}
		}
	}
}

/// <summary>
/// Drives the new-game screen. UpdateDesc shows a picture and text for the highlighted entry, and
/// the SP, IronFella and MP methods set the global mode before loading a scene through
/// MenuInteract.
/// </summary>
public class NewGame : MonoBehaviour
{
	private MenuInteract MI;
	private SaveCode SC;
	private RawImage NewGameImage;
	public Texture Img_None;
	public Texture Img_SP;
	public Texture Img_IF;
	public LevelInfo[] LInfo;
	public Text DescText;

	private void Start()
	{
		MI = GetComponent<MenuInteract>();
		SC = GameObject.Find("Code").GetComponent<SaveCode>();
		NewGameImage = GameObject.Find("NewGameImage").GetComponent<RawImage>();
		// The public LInfo array is overwritten here with every LevelInfo asset under Resources
		// "Levels".
		LInfo = Resources.LoadAll("Levels", typeof(LevelInfo)).Cast<LevelInfo>().ToArray();

		// An IFlvlcount of zero means the static mask has not been built yet, so it is built at
		// most once while the count stays above zero. If every level is excluded, the count stays
		// 0 and the mask is rebuilt on the next Start.
		if (Globals.IFlvlcount == 0)
		{
			// The array is sized by the number of scenes in build settings but indexed by position
			// in LInfo, so LInfo.Length must not exceed the scene count. For example, three levels
			// with the second excluded give IFlvls {1, 0, 1, ...} and an IFlvlcount of 2.
			Globals.IFlvls = new int[UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings];
			for (int a = 0; a < LInfo.Length; a++)
			{
				if (!LInfo[a].IFExclude)
				{
					Globals.IFlvlcount++;
					Globals.IFlvls[a] = 1;
				}
				print(a + ": " + Globals.IFlvls[a]);
			}
		}

		SystemLanguage lang = MultiLanguageManager.GetCurrentLanguage();
		// Buttons[3] is the Iron mode entry. It shows as locked while SC.bestlevel is below
		// Globals.MaxLevel, the same test used by UpdateDesc and IronFella.
		Text ironText = MI.Buttons[3].GetChild(0).GetComponent<Text>();
		if (SC.bestlevel < Globals.MaxLevel)
		{
			if (lang == SystemLanguage.English)
			{
				ironText.text = "Iron Fella (Locked)";
			}
			else if (lang == SystemLanguage.Swedish)
			{
				ironText.text = "Järngubben (Låst)";
			}
			else if (lang == SystemLanguage.Finnish)
			{
				ironText.text = "Teräshemmo (Lukittu)";
			}
			else if (lang == SystemLanguage.Korean)
			{
				ironText.text = "아이언 펠라 (잠김)";
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				ironText.text = "钢铁小子 （已锁定）";
			}
			else if (lang == SystemLanguage.French)
			{
				ironText.text = "Iron Fella (Verrouillé)";
			}
		}
		else if (lang == SystemLanguage.English)
		{
			ironText.text = "Iron Fella";
		}
		else if (lang == SystemLanguage.Swedish)
		{
			ironText.text = "Järngubben";
		}
		else if (lang == SystemLanguage.Finnish)
		{
			ironText.text = "Teräshemmo";
		}
		else if (lang == SystemLanguage.Korean)
		{
			ironText.text = "아이언 펠라";
		}
		else if (lang == SystemLanguage.ChineseSimplified)
		{
			ironText.text = "钢铁小子";
		}
		else if (lang == SystemLanguage.French)
		{
			ironText.text = "Iron Fella";
		}

		print("Globals.IFlvlcount: " + Globals.IFlvlcount);
	}

	/// <summary>
	/// Uses MI.IndNum as the highlighted entry: 0 clears the picture and text, 2 shows the campaign
	/// and 3 shows Iron mode. Other indices leave the previous picture and text in place.
	/// </summary>
	public void UpdateDesc()
	{
		SystemLanguage lang = MultiLanguageManager.GetCurrentLanguage();

		if (MI.IndNum == 0)
		{
			DescText.text = "";
			NewGameImage.texture = Img_None;
		}
		else if (MI.IndNum == 2)
		{
			NewGameImage.texture = Img_SP;
			if (lang == SystemLanguage.English)
			{
				DescText.text = "The main campaign.";
			}
			else if (lang == SystemLanguage.Swedish)
			{
				DescText.text = "Huvudkampanjen.";
			}
			else if (lang == SystemLanguage.Finnish)
			{
				DescText.text = "Pääkampanja.";
			}
			else if (lang == SystemLanguage.Korean)
			{
				DescText.text = "메인 캠페인.";
			}
			else if (lang == SystemLanguage.ChineseSimplified)
			{
				DescText.text = "主战役。";
			}
			else if (lang == SystemLanguage.French)
			{
				DescText.text = "Campagne principale.";
			}
		}
		else if (MI.IndNum == 3)
		{
			NewGameImage.texture = Img_IF;
			if (SC.bestlevel < Globals.MaxLevel)
			{
				if (lang == SystemLanguage.English)
				{
					DescText.text = "Complete the Single Player Campaign to unlock this mode.";
				}
				else if (lang == SystemLanguage.Swedish)
				{
					DescText.text = "Spela igenom huvudkampanjen för att låsa upp detta läge.";
				}
				else if (lang == SystemLanguage.Finnish)
				{
					DescText.text = "Läpäise yksinpeli avataksesi tämän moodin.";
				}
				else if (lang == SystemLanguage.Korean)
				{
					DescText.text = "싱글 플레이어 캠페인을 완료하여 해당 모드를 잠금 해제하세요.";
				}
				else if (lang == SystemLanguage.ChineseSimplified)
				{
					DescText.text = "完成单人战役可解锁此模式。";
				}
				else if (lang == SystemLanguage.French)
				{
					DescText.text = "Terminez la Campagne Solo pour débloquer ce mode.";
				}
			}
			else
			{
				if (lang == SystemLanguage.English)
				{
					// Shows the level count computed from the mask built in Start.
					DescText.text = Globals.IFlvlcount + " levels, 1 life. The ultimate stilt walking challenge.";
				}
				else if (lang == SystemLanguage.Swedish)
				{
					DescText.text = Globals.IFlvlcount + " nivåer, 1 liv. Den ultimata styltgångsutmaningen.";
				}
				else if (lang == SystemLanguage.Finnish)
				{
					DescText.text = Globals.IFlvlcount + " kenttää, yksi elämä. Ultimaattinen puujalkakävelyhaaste.";
				}
				else if (lang == SystemLanguage.Korean)
				{
					DescText.text = "레벨 " + Globals.IFlvlcount + " 개, 라이프 1개. 궁극의 죽마 걷기 도전";
				}
				else if (lang == SystemLanguage.ChineseSimplified)
				{
					DescText.text = Globals.IFlvlcount + "个关卡，1条生命。终极踩高跷挑战。";
				}
				else if (lang == SystemLanguage.French)
				{
					DescText.text = Globals.IFlvlcount + " iveaux, 1 vie. Le défi ultime avec des échasses.";
				}
			}
		}
	}

	/// <summary>
	/// Resets to player 0, stores level 1 as the current level and loads the scene with that index
	/// by reading back the value just saved.
	/// </summary>
	public void SP()
	{
		Globals.CurrentMode = Mode.SP;
		Globals.Player = 0;
		PlayerPrefs.SetInt("CurrentLevel", 1);
		MI.ChangeScene(PlayerPrefs.GetInt("CurrentLevel"));
	}

	public void IronFella()
	{
		// While the mode is locked the call does nothing, so pressing the button has no effect.
		if (SC.bestlevel >= Globals.MaxLevel)
		{
			Globals.CurrentMode = Mode.Iron;
			Globals.Player = 0;
			// An Iron run starts at the first mask position and loads scene 2.
			Globals.IFlvl = 0;
			MI.ChangeScene(2);
		}
	}

	/// <summary>
	/// Stores 2 as the current level and loads that scene. Globals.Player is not reset here, unlike
	/// in SP and IronFella.
	/// </summary>
	public void MP()
	{
		Globals.CurrentMode = Mode.MP;
		PlayerPrefs.SetInt("CurrentLevel", 2);
		MI.ChangeScene(PlayerPrefs.GetInt("CurrentLevel"));
	}
}
