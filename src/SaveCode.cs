/*
 * Keeps one player's progress in a single BinaryFormatter file. In the editor the file sits
 * directly under persistentDataPath; otherwise it sits in a folder named by the Steam user ID.
 * Load reads it into the private data object and copies values into the public fields, first
 * creating a fresh file when none exists, or migrating it when the PlayerPrefs version differs
 * from databaseversion. Each save method then changes data in memory and writes the whole object
 * back. Load has to run before any of them, since data is only assigned on the load path.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using Steamworks;

public class SaveCode : MonoBehaviour
{
	/// <summary>
	/// Compared with the DataBaseVer PlayerPrefs key in Load. Changing it sends every existing file
	/// through UpdateDatabase on the next Load, and CreateFile and UpdateDatabase store it back
	/// after writing.
	/// </summary>
	int databaseversion = 10;
	public int bestlevel;
	public float bestfinaltime;
	public int bestmedal;
	public int currentXP;
	public int currentLevel;
	/// <summary>
	/// LoadProcess assigns levelskip and the arrays below by reference from data, so writing an
	/// element through these fields changes what the next save writes.
	/// </summary>
	public int[] levelskip;
	/// <summary>
	/// Number of levelskip entries equal to 1, recounted on every load.
	/// </summary>
	public int levelskipcount;
	/// <summary>
	/// Used only by UpdateDatabase to build the migrated 100-entry best-time array.
	/// </summary>
	float[] temp_besttime;
	int[] temp_medal;
	public int[] clothes;
	public int[] charHat;
	public int[] charFace;
	public int[] charNeck;
	public int[] charShirt;
	public int[] charPants;
	public int[] charShoes;
	public int[] charStilts;
	public int[] charSkin;
	public string[] names;
	public int IF_levelreached;
	public float IF_time;
	public float IF_final;
	/// <summary>
	/// Display form of IF_final: "-" when it is zero, otherwise two decimals.
	/// </summary>
	public string IF_finalstring;

	/// <summary>
	/// Shared by all methods and reopened on each call; nothing holds the file open between calls.
	/// </summary>
	FileStream file;
	BinaryFormatter bf;

	/// <summary>
	/// In-memory copy of the whole save. It is set only by LoadProcess, CreateFile and
	/// UpdateDatabase, and every save method writes it out in full.
	/// </summary>
	PlayerData data;
	
	/// <summary>
	/// A level of 0 leaves thislevel unchanged but still raises levelreached and rewrites the file.
	/// levelreached only grows, so passing 3 when it is 5 keeps 5.
	/// </summary>
	public void SaveCurrentLevel(int level)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			// FileMode.Open throws when the file is missing, so these methods depend on Load
			// having created it. The per-user folder gives each account its own file, while the
			// editor uses one file for all.
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		if (level != 0) {
            data.thislevel = level;
		}
		if (level>data.levelreached) {
			data.levelreached = level;
		}
        // Writes the public clothes array back into the save, so changes made through that field
        // are kept.
        data.clothes = clothes;
        print("saving current level: " + data.thislevel);
		bf.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// Finishing a level unlocks the one after it: with levelreached 3, finishing level 4 sets it
	/// to 5, while finishing level 2 leaves it at 3.
	/// </summary>
	public void SaveLevelTime(int level, float finaltime)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		if (level+1>data.levelreached) {
			data.levelreached = level+1;
		}
		// The time is replaced without comparing it to the stored value. The level's skip flag
		// goes back to 0, so it no longer adds to levelskipcount on the next load.
		data.besttime[level] = finaltime;
		data.levelskip[level] = 0;
		print("saving level " + level + ", time: " + data.besttime[level]);
		bf.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// Raises levelreached the same way SaveLevelTime does but records flag 1 instead of a time;
	/// LoadProcess counts these flags into levelskipcount.
	/// </summary>
	public void SkipLevel(int level)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		if (level+1>data.levelreached) {
			data.levelreached = level+1;
		}
		data.levelskip[level] = 1;
		print("skipping level " + level);
		bf.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// item picks the part array by exact name, and i is written at index Globals.Player. An
	/// unmatched name changes nothing, but the file is still rewritten.
	/// </summary>
	public void SaveChar(string item, int i)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		if (item == "charHat") {
			data.charHat[Globals.Player] = i;	
		} else if (item == "charFace") {
			data.charFace[Globals.Player] = i;	
		} else if (item == "charNeck") {
			data.charNeck[Globals.Player] = i;	
		} else if (item == "charShirt") {
			data.charShirt[Globals.Player] = i;	
		} else if (item == "charPants") {
			data.charPants[Globals.Player] = i;	
		} else if (item == "charShoes") {
			data.charShoes[Globals.Player] = i;	
		} else if (item == "charStilts") {
			data.charStilts[Globals.Player] = i;	
		} else if (item == "charSkin") {
			data.charSkin[Globals.Player] = i;	
		}
		print("saving current level: " + data.thislevel);
		bf.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// Stores the name in the slot indexed by Globals.Player, the same index SaveChar uses.
	/// </summary>
	public void SaveName(string name)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		data.names[Globals.Player] = name;
		print("saving name: " + name);
		bf.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// Sets entry i of clothes to 1, the same marker SetDefaultClothes uses. i must be below 999,
	/// the clothes size set in PlayerData.
	/// </summary>
	public void UnlockItem(int i)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		data.clothes[i] = 1;
		print("unlocking item: " + i);
		bf.Serialize (file, data);
		file.Close ();
	}

	/// <summary>
	/// IF_time is a running total that level 2 starts over and later levels add to: 30 at level 2
	/// and then 25 at level 3 give 55.
	/// </summary>
	public void SaveIF(int level, float currenttime)
	{
		bf = new BinaryFormatter ();
		if (!Application.isEditor) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		} else {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		}
		if (level+1>data.IF_levelreached) {
			data.IF_levelreached = level+1;
		}
		if (level == 2) {
			data.IF_time = currenttime;
		} else {
			data.IF_time += currenttime;	
		}
		// When Globals.IFlvl equals Globals.IFlvlcount, the running total is copied to IF_final,
		// which LoadProcess turns into IF_finalstring.
		if (Globals.IFlvl == Globals.IFlvlcount) {
			data.IF_final = data.IF_time;
		}
		print("saving Iron Fella progress for level " + level + ", time: " + currenttime + ", total time: " + data.IF_time);
		bf.Serialize (file, data);
		file.Close ();
	}
	
	/// <summary>
	/// level selects which besttime and medal entries LoadProcess exposes. Platform 1 is passed
	/// outside the editor and 0 inside it, choosing the matching path in the helper methods.
	/// </summary>
	public void Load(int level)
	{
		if (!Application.isEditor) {
			if (File.Exists(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat"))
			{
				//check version//////////////////////////////////////////////////////////////////////
				if (PlayerPrefs.GetInt("DataBaseVer")!=databaseversion) {
					// PlayerPrefs.GetInt returns 0 for a missing key, so a file whose version was
					// never recorded also goes through UpdateDatabase.
					UpdateDatabase(level, 1);	
				} else {
					LoadProcess(level, 1);
				}

			} else {
				// A new file gets defaults and the current version, then is read back like any
				// other.
				CreateFile(1);
				LoadProcess(level, 1);
			}	
		} else {
			if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
			{
				//check version//////////////////////////////////////////////////////////////////////
				if (PlayerPrefs.GetInt("DataBaseVer")!=databaseversion) {
					UpdateDatabase(level, 0);	
				} else {
					LoadProcess(level, 0);
				}
				
			} else {
				CreateFile(0);
				LoadProcess(level, 0);
			}	
		}

	}

	/// <summary>
	/// Deserializes the file into data and copies the parts other scripts read into public fields.
	/// </summary>
	void LoadProcess(int level, int platform)
	{
		bf = new BinaryFormatter();
		if (platform == 0) {
			file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
		} else if (platform == 1) {
			file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
		}
		data = (PlayerData)bf.Deserialize(file);

		// A zero best time becomes 1000 in data. Because saves write data whole, that value
		// reaches the file at the next save.
		if (data.besttime[level]==0) {
			data.besttime[level]=1000;
		}
        bestlevel = data.levelreached;
        bestfinaltime = data.besttime[level];
        bestmedal = data.medal[level];
        levelskip = data.levelskip;
        clothes = data.clothes;
        charHat = data.charHat;
        charFace = data.charFace;
        charNeck = data.charNeck;
        charShirt = data.charShirt;
        charPants = data.charPants;
        charShoes = data.charShoes;
        charStilts = data.charStilts;
        charSkin = data.charSkin;
        names = data.names;
		IF_levelreached = data.IF_levelreached;
		IF_time = data.IF_time;
		IF_final = data.IF_final;
		// Example: IF_final 83.456 gives "83.46", and 0 gives "-".
		if (IF_final==0) {
			IF_finalstring = "-";
		} else {
			IF_finalstring = IF_final.ToString("0.00");
		}
        levelskipcount = 0;
        // Counts entries equal to 1, as set by SkipLevel; SaveLevelTime resets an entry to 0.
        for (int i = 0; i < levelskip.Length; i++)
        {
            if (levelskip[i] == 1) {
                levelskipcount++;
            }
        }
        currentXP = data.XP;
        currentLevel = data.thislevel;
		print("level " + level + ", platform: " + platform + ", final time loaded: " + data.besttime[level] + ", bestlevel: " + bestlevel + ", levelskipcount: " + levelskipcount);
		file.Close();
	}

	/// <summary>
	/// Records the current version, then creates or truncates the file and writes a new PlayerData
	/// with default clothes. For platform 1 the user folder is created first, which does nothing if
	/// it already exists.
	/// </summary>
	void CreateFile(int platform)
	{
		print("no file exists, creating one.");
		PlayerPrefs.SetInt("DataBaseVer", databaseversion);
		bf = new BinaryFormatter();
		if (platform == 0) {
			file = File.Create(Application.persistentDataPath + "/playerInfo.dat");
		} else if (platform == 1) {
			Directory.CreateDirectory(Application.persistentDataPath + "/" + SteamUser.GetSteamID());
			file = File.Create(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat");
		}
		data = new PlayerData();
        SetDefaultClothes();
		bf.Serialize(file, data);
		file.Close();
	}

	/// <summary>
	/// Migrates an older file: reads it, builds a fresh PlayerData, copies over what still fits,
	/// writes it, stores the new version and then loads normally. Any exception on the way replaces
	/// the file with a new default one, so the old progress is lost.
	/// </summary>
	void UpdateDatabase(int level, int platform)
	{
		print("Couldn't update database, Creating new");
		try
		{
            print("updating database!");

			//Get stuff from current, destroy it//////////////////////
			bf = new BinaryFormatter ();
			if (platform == 0) {
				file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
			} else if (platform == 1) {
				file = File.Open(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat", FileMode.Open);
			}
			data = (PlayerData)bf.Deserialize(file);
			bestlevel = data.levelreached;
			currentLevel = data.thislevel;

			// Example: with an old besttime of 100 entries, indices 0 to 26 keep their times and
			// 27 to 99 become 1000.
			temp_besttime = new float[100];
			///update//////////////////////////////////////////////
			for (int i = 0; i < data.besttime.Length; i++)
			{
				if (i<27) {
					temp_besttime[i] = data.besttime[i];
				} else {
					temp_besttime[i] = 1000;	
				}
			}
			// Old skip flags are copied into a 100-entry array and recounted; a file without the
			// array skips this step.
			if (data.levelskip!=null) {
				levelskip = new int[100];
				for (int i = 0; i < data.levelskip.Length; i++)
				{
					levelskip[i] = data.levelskip[i];
				}
				levelskipcount = 0;
				for (int i = 0; i < levelskip.Length; i++)
				{
					if (levelskip[i] == 1) {
						levelskipcount++;
					}
				}
			}
			file.Close();

			//Set up new file, but delete current
			bf = new BinaryFormatter();
			if (platform == 0) {
				file = File.Create(Application.persistentDataPath + "/playerInfo.dat");
			} else if (platform == 1) {
				Directory.CreateDirectory(Application.persistentDataPath + "/" + SteamUser.GetSteamID());
				file = File.Create(Application.persistentDataPath + "/" + SteamUser.GetSteamID() + "/playerInfo.dat");
			}
			// old keeps the deserialized object so its fields can still be read after data is
			// replaced.
			PlayerData old = data;
			data = new PlayerData();

			//transfer old stuff to new file
			data.levelreached = bestlevel;
			data.thislevel = currentLevel;
			data.besttime = temp_besttime;
			// An empty levelskip leaves the constructor's 100-entry array in place.
			if (levelskip.Length!=0) {
				data.levelskip = levelskip;
			}
			data.XP = old.XP;
			data.IF_levelreached = old.IF_levelreached;
			data.IF_time = old.IF_time;
			data.IF_final = old.IF_final;
			data.SR_time = old.SR_time;
			data.SR_final = old.SR_final;
			// from and to are paired by position, and each copy takes the shorter length. An old
			// 500-entry clothes array fills indices 0 to 499, and the rest keep the constructor's
			// zeros. Arrays missing from the old file come back null and are skipped, keeping the
			// new defaults.
			System.Array[] from = { old.medal, old.clothes, old.charHat, old.charFace, old.charNeck, old.charShirt, old.charPants, old.charShoes, old.charStilts, old.charSkin, old.names, old.invCtrl, old.ctrlDevice };
			System.Array[] to = { data.medal, data.clothes, data.charHat, data.charFace, data.charNeck, data.charShirt, data.charPants, data.charShoes, data.charStilts, data.charSkin, data.names, data.invCtrl, data.ctrlDevice };
			for (int i = 0; i < from.Length; i++)
			{
				if (from[i] != null) {
					System.Array.Copy(from[i], to[i], System.Math.Min(from[i].Length, to[i].Length));
				}
			}
            // Runs after the copy so the default items are marked even where the old file held 0.
            SetDefaultClothes();
			//save, and update file version

			bf.Serialize(file, data);
			file.Close();

			// Stored only after a successful write; the failure path sets it inside CreateFile
			// instead.
			PlayerPrefs.SetInt("DataBaseVer", databaseversion);

            LoadProcess(level, platform);
		}
		catch (System.Exception e)
		{
            print(e);
			print("Couldn't update database, Creating new");
			// file may still be open from the read or write step when the exception occurred.
			if (file != null) file.Close();
			CreateFile(platform);
			LoadProcess(level, platform);
		}

		
	}

	/// <summary>
	/// Marked Serializable so BinaryFormatter can write every field. BinaryFormatter does not run
	/// the constructor when reading, so an array absent from an older file comes back null.
	/// </summary>
	[System.Serializable]
	private class PlayerData
	{
		public int levelreached = 1;
		public int thislevel = 1;
		public int XP;
		public float[] besttime;
		public int[] medal;
		public int[] levelskip;
        public int[] clothes;
        public int[] charHat;
        public int[] charFace;
        public int[] charNeck;
        public int[] charShirt;
        public int[] charPants;
        public int[] charShoes;
        public int[] charStilts;
		public int[] charSkin;
        public string[] names;
        public int[] invCtrl;
        public int[] ctrlDevice;
        //ironfella
        public int IF_levelreached;
        public float IF_time;
        public float IF_final;
		//speedlines
		public float SR_time;
		public float SR_final;

		/// <summary>
		/// These sizes fix the valid indices: levels 0 to 99, clothes 0 to 998, and per-player
		/// entries 0 to 999.
		/// </summary>
		public PlayerData() {
            besttime = new float[100];
            medal = new int[100];
            levelskip = new int[100];
            clothes = new int[999];
            charHat = new int[1000];
            charFace = new int[1000];
            charNeck = new int[1000];
            charShirt = new int[1000];
            charPants = new int[1000];
            charShoes = new int[1000];
            charStilts = new int[1000];
            charSkin = new int[1000];
            names = new string[1000];
            invCtrl = new int[1000];
            ctrlDevice = new int[1000];
		}
	}

    /// <summary>
    /// Marks a fixed set of clothes indices as 1 in data only; the public clothes field shows them
    /// once LoadProcess has run.
    /// </summary>
    void SetDefaultClothes()
    {
        data.clothes[100] = 1;
        data.clothes[101] = 1;
        data.clothes[103] = 1;
        data.clothes[200] = 1;
        data.clothes[201] = 1;
        data.clothes[202] = 1;
        data.clothes[300] = 1;
        data.clothes[400] = 1;
        data.clothes[401] = 1;
        data.clothes[402] = 1;
        data.clothes[403] = 1;
        data.clothes[405] = 1;
        data.clothes[406] = 1;
        data.clothes[500] = 1;
        data.clothes[501] = 1;
        data.clothes[502] = 1;
        data.clothes[503] = 1;
        data.clothes[600] = 1;
        data.clothes[601] = 1;
        data.clothes[602] = 1;
        data.clothes[700] = 1;
        data.clothes[701] = 1;
        data.clothes[702] = 1;
        data.clothes[704] = 1;
    }
}
