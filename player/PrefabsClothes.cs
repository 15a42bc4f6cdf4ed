// Stand-ins for the clothing item prefabs under Resources/Clothes: every number that
// SaveCode.SetDefaultClothes, MainMenuCode's unlock list, LvlEnding and the levels' Unlocks use,
// each slot's numbers running from x00 without gaps, since GetDressed indexes its Items by the
// last two digits.
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    // Per slot: its Cat (GameUI saves "char" + Cat), its Resources folder, its info line, then
    // one "ENG|SWE|FIN|KOR|CHI|FRA" name per item, numbered from slot * 100.
    private static readonly string[][] Clothes =
    {
        new[]
        {
            "Hat", "Clothes/Hats", "Worn on the head.|Bärs på huvudet.|Päässä pidettävä.|머리에 씁니다.|戴在头上。|Se porte sur la tête.",
            "No Hat|Ingen hatt|Ei hattua|모자 없음|无帽子|Pas de chapeau",
            "Cap|Keps|Lippis|야구모자|鸭舌帽|Casquette",
            "Top Hat|Hög hatt|Silinteri|실크햇|礼帽|Haut-de-forme",
            "Beanie|Mössa|Pipo|비니|毛线帽|Bonnet",
            "Bowler Hat|Kubb|Knalli|중산모|圆顶礼帽|Chapeau melon",
            "Cowboy Hat|Cowboyhatt|Cowboyhattu|카우보이 모자|牛仔帽|Chapeau de cowboy",
            "Crown|Krona|Kruunu|왕관|王冠|Couronne",
            "Helmet|Hjälm|Kypärä|헬멧|头盔|Casque",
            "Party Hat|Partyhatt|Juhlahattu|파티 모자|派对帽|Chapeau de fête"
        },
        new[]
        {
            "Face", "Clothes/Face", "Worn on the face.|Bärs i ansiktet.|Kasvoilla pidettävä.|얼굴에 씁니다.|戴在脸上。|Se porte sur le visage.",
            "Plain Face|Vanligt ansikte|Tavalliset kasvot|기본 얼굴|普通脸|Visage simple",
            "Glasses|Glasögon|Silmälasit|안경|眼镜|Lunettes",
            "Moustache|Mustasch|Viikset|콧수염|小胡子|Moustache",
            "Sunglasses|Solglasögon|Aurinkolasit|선글라스|太阳镜|Lunettes de soleil",
            "Clown Nose|Clownnäsa|Klovnin nenä|광대 코|小丑鼻|Nez de clown"
        },
        new[]
        {
            "Neck", "Clothes/Neck", "Worn around the neck.|Bärs runt halsen.|Kaulassa pidettävä.|목에 겁니다.|戴在脖子上。|Se porte autour du cou.",
            "Bare Neck|Bar hals|Paljas kaula|맨목|光脖子|Cou nu",
            "Tie|Slips|Solmio|넥타이|领带|Cravate",
            "Bow Tie|Fluga|Rusetti|나비넥타이|领结|Nœud papillon",
            "Scarf|Halsduk|Kaulaliina|목도리|围巾|Écharpe",
            "Medal|Medalj|Mitali|메달|奖牌|Médaille",
            "Necklace|Halsband|Kaulakoru|목걸이|项链|Collier",
            "Whistle|Visselpipa|Pilli|호루라기|口哨|Sifflet",
            "Iron Medal|Järnmedalj|Rautamitali|철 메달|铁奖牌|Médaille de fer"
        },
        new[]
        {
            "Shirt", "Clothes/Shirt", "Worn on the body.|Bärs på kroppen.|Vartalolla pidettävä.|몸에 입습니다.|穿在身上。|Se porte sur le corps.",
            "White Shirt|Vit skjorta|Valkoinen paita|흰 셔츠|白衬衫|Chemise blanche",
            "Red Shirt|Röd skjorta|Punainen paita|빨간 셔츠|红衬衫|Chemise rouge",
            "Blue Shirt|Blå skjorta|Sininen paita|파란 셔츠|蓝衬衫|Chemise bleue",
            "Green Shirt|Grön skjorta|Vihreä paita|초록 셔츠|绿衬衫|Chemise verte",
            "Striped Shirt|Randig skjorta|Raidallinen paita|줄무늬 셔츠|条纹衬衫|Chemise rayée",
            "Black Shirt|Svart skjorta|Musta paita|검은 셔츠|黑衬衫|Chemise noire",
            "Yellow Shirt|Gul skjorta|Keltainen paita|노란 셔츠|黄衬衫|Chemise jaune",
            "Gold Shirt|Guldskjorta|Kultainen paita|금색 셔츠|金衬衫|Chemise dorée"
        },
        new[]
        {
            "Pants", "Clothes/Pants", "Worn on the legs.|Bärs på benen.|Jaloissa pidettävä.|다리에 입습니다.|穿在腿上。|Se porte sur les jambes.",
            "Grey Pants|Grå byxor|Harmaat housut|회색 바지|灰裤子|Pantalon gris",
            "Blue Jeans|Blå jeans|Siniset farkut|청바지|蓝色牛仔裤|Jean bleu",
            "Black Pants|Svarta byxor|Mustat housut|검은 바지|黑裤子|Pantalon noir",
            "Brown Pants|Bruna byxor|Ruskeat housut|갈색 바지|棕裤子|Pantalon marron",
            "Checked Pants|Rutiga byxor|Ruudulliset housut|체크 바지|格子裤|Pantalon à carreaux"
        },
        new[]
        {
            "Shoes", "Clothes/Shoes", "Worn on the feet.|Bärs på fötterna.|Jalkaterissä pidettävä.|발에 신습니다.|穿在脚上。|Se porte aux pieds.",
            "Brown Shoes|Bruna skor|Ruskeat kengät|갈색 신발|棕色鞋|Chaussures marron",
            "Black Shoes|Svarta skor|Mustat kengät|검은 신발|黑色鞋|Chaussures noires",
            "Sneakers|Gympaskor|Lenkkarit|운동화|运动鞋|Baskets",
            "Boots|Stövlar|Saappaat|부츠|靴子|Bottes"
        },
        new[]
        {
            "Stilts", "Clothes/Stilts", "Walked on.|Att gå på.|Niillä kävellään.|타고 걷습니다.|踩着走。|On marche dessus.",
            "Wooden Stilts|Trästyltor|Puiset puujalat|나무 죽마|木高跷|Échasses en bois",
            "Red Stilts|Röda styltor|Punaiset puujalat|빨간 죽마|红高跷|Échasses rouges",
            "Blue Stilts|Blå styltor|Siniset puujalat|파란 죽마|蓝高跷|Échasses bleues",
            "Metal Stilts|Metallstyltor|Metalliset puujalat|금속 죽마|金属高跷|Échasses en métal",
            "Striped Stilts|Randiga styltor|Raidalliset puujalat|줄무늬 죽마|条纹高跷|Échasses rayées",
            "Flame Stilts|Eldstyltor|Liekkipuujalat|불꽃 죽마|火焰高跷|Échasses enflammées",
            "Spring Stilts|Fjäderstyltor|Jousipuujalat|스프링 죽마|弹簧高跷|Échasses à ressort",
            "Gold Stilts|Guldstyltor|Kultaiset puujalat|금 죽마|金高跷|Échasses dorées"
        }
    };

    // Stilt items that bring an extra object under each stilt (GetDressed.StiltsExtra).
    private static readonly Dictionary<int, string> StiltExtras = new Dictionary<int, string>
    {
        { 705, "Stilt Flames" }, { 706, "Stilt Springs" }
    };

    /// <summary>
    /// RegisterClothes fills this map, keyed by each slot's Cat. Register calls RegisterClothes
    /// before Fella, whose Dress calls read Items; that order is what keeps the lookups from
    /// failing.
    /// </summary>
    private static readonly Dictionary<string, GameObject[]> bySlot = new Dictionary<string, GameObject[]>();

    /// <summary>
    /// A slot's items ("Hat" ... "Stilts"), index = the item number's last two digits.
    /// </summary>
    public static GameObject[] Items(string cat)
    {
        // The Dictionary indexer throws KeyNotFoundException for a Cat that was never registered,
        // including any call made before RegisterClothes.
        return bySlot[cat];
    }

    private static void RegisterClothes()
    {
        // Running registration again starts from an empty map.
        bySlot.Clear();
        for (int slot = 0; slot < Clothes.Length; slot++)
        {
            string[] s = Clothes[slot];
            string[] info = s[2].Split('|');
            // The first three entries of a slot are Cat, folder and info, so the item count is the
            // length minus 3. Hat has 12 entries, which gives 9 items.
            GameObject[] items = new GameObject[s.Length - 3];
            for (int i = 0; i < items.Length; i++)
            {
                // The number is (slot + 1) * 100 + i. Hat, at slot 0, runs 100 to 108; Stilts, at
                // slot 6, runs 700 to 707, which places Flame Stilts at 705 and Spring Stilts at
                // 706 to match StiltExtras.
                items[i] = Item((slot + 1) * 100 + i, s[0], s[i + 3].Split('|'), info);
                // The path is the folder plus the English name, e.g. "Clothes/Hats/Cap".
                Resources.Add(s[1] + "/" + items[i].name, items[i]);
            }
            // Indexing this array by an item number's last two digits gives back that item.
            bySlot[s[0]] = items;
        }
    }

    /// <summary>
    /// One item: ClothingInfo, and a MeshRenderer whose material the slots copy (with its
    /// _Glossiness). A hat also falls off: HatCode, a trigger MeshCollider and a kinematic body.
    /// </summary>
    private static GameObject Item(int num, string cat, string[] name, string[] info)
    {
        GameObject go = new GameObject(name[0]);
        ClothingInfo ci = go.AddComponent<ClothingInfo>();
        ci.ItemNum = num;
        ci.Cat = cat;
        ci.NameENG = name[0];
        ci.NameSWE = name[1];
        ci.NameFIN = name[2];
        ci.NameKOR = name[3];
        ci.NameCHI = name[4];
        ci.NameFRA = name[5];
        ci.InfoENG = info[0];
        ci.InfoSWE = info[1];
        ci.InfoFIN = info[2];
        ci.InfoKOR = info[3];
        ci.InfoCHI = info[4];
        ci.InfoFRA = info[5];
        ci.Img = new Sprite(name[0]);
        // Integer division splits the number into digits. For 705, red is 5 / 10 = 0.5, green is
        // 70 % 10 = 0 giving 0, and blue is 7 / 10 = 0.7.
        ci.Col = new[] { new Color(num % 10 / 10f, num / 10 % 10 / 10f, num / 100 / 10f) };
        // Only 705 and 706 get an ExtraObj; every other item leaves it unset.
        if (StiltExtras.ContainsKey(num))
        {
            ci.ExtraObj = new GameObject(StiltExtras[num]);
        }

        Material mat = new Material(name[0]);
        // The material's color is the same Color stored in Col[0], and _Glossiness reuses the last
        // digit, so 705 gets 0.5.
        mat.color = ci.Col[0];
        mat.SetFloat("_Glossiness", num % 10 / 10f);
        go.AddComponent<MeshRenderer>().sharedMaterial = mat;
        // cat is the slot's first entry, so only the Hat slot's items get the trigger collider,
        // the kinematic body and HatCode.
        if (cat == "Hat")
        {
            go.AddComponent<MeshCollider>().isTrigger = true;
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<HatCode>();
        }
        return go;
    }
}
