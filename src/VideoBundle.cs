/*
 * A bobbing pickup that appears at a random spot in the field after a ten-second countdown,
 * provided a rewarded ad is ready. Tapping it while no window is open plays the ad, and if the ad
 * is watched to the end, it grants ten of a random food type through the reward window and
 * Inventory. The pickup then hides off-screen and the countdown restarts. When AUtils.IS_DEBUG is
 * set, a tap grants the reward at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Advertisements;

public class VideoBundle : MonoBehaviour {
    public float timer;

    private bool isVisible;
    private SpriteRenderer ren;
    private float timerMax = 10;

    void Start() {
        ren = GetComponent<SpriteRenderer>();
        isVisible = false;
        startTimer();

        Sequence mySequence = DOTween.Sequence();

        mySequence.Append(transform.DOScale(new Vector3(1.1f, 0.9F, 1), 1));
        mySequence.Append(transform.DOScale(new Vector3(1F, 1F, 1), 1));

        mySequence.SetLoops(-1);
    }

    void Update() {
        // A lower y gives a higher sorting order, so the pickup draws in front; e.g. y 2 gives
        // 9800.
        ren.sortingOrder = (int)((100 - transform.position.y) * 100);

        if (!isVisible) {
            timer -= Time.deltaTime;
        }

        if (timer <= 0 && !isVisible) {
            show();
        }
    }

    bool hasVideo() {
        return Advertisement.IsReady("rewardedVideo");
    }

    void OnMouseDown() {
        if (AbstractWindow.isOpen) {
            return;
        }

        if (AUtils.IS_DEBUG) {
            generateReward();
            return;
        }

        if(Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                generateReward();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }

        // Runs for every result, so a skipped or failed ad also hides the pickup and restarts the
        // wait.
        hide();
        startTimer();
    }

    void show () {
        // With no ad ready, it stays hidden and waits another full countdown.
        if(hasVideo()) {
            isVisible = true;
            transform.position = AUtils.randomPosInField();
        } else {
            startTimer();
        }
    }

    void hide () {
        isVisible = false;
        // Parked far outside the view; because isVisible is now false, Update resumes the
        // countdown.
        transform.localPosition = new Vector3(1000, 1000, 1);
    }

    void startTimer () {
       timer = timerMax;
    }

    void generateReward () {
        var rewards = new List<RewardType>();
        rewards.Add(RewardType.LEAF);
        rewards.Add(RewardType.MEAT);
        rewards.Add(RewardType.SHIT);

        RewardType useReward = rewards[AUtils.randInt(0, rewards.Count)];

        var values = new Dictionary<RewardType, int>();
        values[useReward] = 10;

        LevelUI.getIns().RewardWindow.show("VIDEO REWARD", values);
        Inventory.getIns().addFood(useReward, values[useReward]);
    }
}
