using System.Linq;
using UnityEngine;

/// <summary>
/// What the game's two scenes hold and the scripts don't make: audio sources, the windows' contents,
/// the reward icons, the evolution bar's layout, the video bundle, the sprites and the script that
/// starts each scene, which comes last.
/// </summary>
public static class Scenes {
    private static readonly string[] SOUNDS = { "music", "collect0", "win", "nobuy", "kick", "lose", "buy", "eat", "bucket", "evolve", "open", "button" };

    /// <summary>
    /// Each window holder and the objects that lie in it, so they show and hide with it.
    /// </summary>
    private static readonly string[] WINDOWS = {
        "pPediaHolder pediaCloseBtnImg " + string.Join(" ", Enumerable.Range(0, 17).Select(i => "heroItem" + i)),
        "pDevoHolder devoCloseBtnImg devolutionHolder rebirthHolder devoIconFrom devoIconTo devoBack rebirthIconFrom rebirthIconTo rebirthBack",
        "pDetailHolder detailCloseBtnImg pDetail detailHeroElementsHolder detailHeroHPHolder detailHeroWinHolder detailHeroTotalGameHolder",
        "pRewardHolder rewardOkBtn rewardTitle rewardElements",
        "pEvoStarHolder evoStarEvolutionHolder evoStarRebirthHolder evoStarIconFrom evoStarIconTo evoStarBack evoStarRebirthIconFrom evoStarRebirthIconTo evoStarStarLbl evoStarRebirthLblLbl",
        "pWinnerHolder winnerCloseBtnImg winnerRestartBtn"
    };

    private static readonly string[] SPRITES = Enumerable.Range(0, 17).Select(i => "hero" + i).Concat(new[] { "meet", "leaf", "shit" }).ToArray();

    public static void register() {
        Engine.registerScene("scene0", scene0);
        Engine.registerScene("miniGame", miniGame);
    }

    private static void audioSources() {
        foreach (string sound in SOUNDS) {
            new GameObject(sound).AddComponent<AudioSource>().clip = new AudioClip { name = sound };
        }
    }

    private static Sprite blank(string spriteName) {
        return new Sprite { name = spriteName };
    }

    private static void scene0() {
        audioSources();
        foreach (string window in WINDOWS) {
            string[] names = window.Split(' ');
            Transform holder = new GameObject(names[0]).transform;
            foreach (string child in names.Skip(1)) {
                holder.Find(child);
            }
        }
        Transform rewardElements = GameObject.Find("rewardElements").transform;
        foreach (RewardType type in System.Enum.GetValues(typeof(RewardType))) {
            rewardElements.Find(type + "Img").gameObject.AddComponent<UISprite>();
            rewardElements.Find(type + "Lbl").gameObject.AddComponent<UILabel>();
        }
        GameObject.Find("evolutionBarOffset").transform.localPosition = new Vector3(-400, 0, 0);
        // 540 wide, so the bar opens at x 20: it slides shut only from an x that is not negative.
        GameObject.Find("evolutionBarBack").transform.localScale = new Vector3(540, 1, 1);

        GameObject video = new GameObject("videoBundle");
        video.AddComponent<SpriteRenderer>().sprite = blank("videoBundle");
        video.transform.position = new Vector3(1000, 1000, 1);
        video.AddComponent<VideoBundle>();

        GameObject system = new GameObject("GameSystem");
        system.SetActive(false);
        system.AddComponent<GameSystem>().myObjects = SPRITES.Select(blank).ToArray();
        system.SetActive(true);
    }

    private static void miniGame() {
        audioSources();
        new GameObject("MiniGameSystem").AddComponent<MiniGameSystem>();
    }
}
