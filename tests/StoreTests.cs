using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    // Sets save values as the game does: WriteSpecific on the live save, then WriteAll.
    private static void Add(string line, int index, int amount)
    {
        fileReadWrite db = Play.Script<fileReadWrite>("FileManager");
        db.WriteSpecific(line, index, amount);
        db.WriteAll();
    }

    [Fact]
    public void StoreTradesAxMScrollsAndCreditsABillingPurchaseOnlyWhenPaid()
    {
        Play play = new Play();
        Assert.Contains("AxmFailed", play.Run("load StoreMenuScene", "frames 2", "click TradeFood", "list Failed"));
        // Slot 3 rises from 50 to 150, which lets the same trade go through. Slot 3 ends back at
        // 50 and slot 2 at 200.
        Add("currCurr", 3, 100);
        play.Run("click BuyAxm", "load StoreMenuScene", "frames 2", "click TradeFood");
        Assert.True(GameObject.Find("TradeSucc").activeInHierarchy);
        Assert.Contains("currCurr:200,200,200,50,1", play.SaveFile);

        play.Run("click TradeSuccButton", "swipe - 0 200");
        // The upward swipe scrolls the camera past z -25.
        Assert.True(GameObject.Find("Main Camera").transform.position.z < -25);

        Assert.Contains("Billing: BuyGems5 did not go through", play.Run("click BuyGems5", "frames 1"));
        // An unpaid purchase leaves the save exactly as it was.
        Assert.Contains("currCurr:200,200,200,50,1", play.SaveFile);
        JavaBilling.MarkPaid("BuyGems5");
        play.Run("click BuyGems5", "frames 1");
        // Paying credits five gems to both totals: 1 + 5 = 6.
        Assert.Contains("lifeCurr:200,200,0,50,6\ncurrCurr:200,200,200,50,6", play.SaveFile);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GiftBoxCountsThePrizeUpSavesItAndGoesBackToTheStore()
    {
        Play play = new Play(seed: 15);
        play.Run("load StoreMenuScene", "frames 2", "click TradeGiftBox", "frames 2");
        randomBox box = Play.Script<randomBox>("Main Camera");
        Assert.Equal("Axiomoney", box.spawnItem);
        // The roll's bag is a uniform shuffle: a value may stay where it was.
        Assert.Contains(Enumerable.Range(0, 100), k => (int)box.randArray[k] == k + 1);
        // The box costs one gem (1 to 0), and seed 15's 500 Axiomoney takes slot 3 from 50 to 550.
        Assert.Contains("lifeCurr:200,200,0,550,1\ncurrCurr:200,200,0,550,0", play.SaveFile);

        // The prize is still counting after 2.1 seconds, so the first tap does not leave.
        Assert.DoesNotContain("StoreMenuScene", play.Run("click switchScene", "wait 2.1"));
        Assert.InRange(int.Parse(box.prizeText.text), 1, 499);
        play.Run("wait 1");
        Assert.Equal("500", box.prizeText.text);
        Assert.Contains("scene StoreMenuScene loaded", play.Run("click switchScene", "frames 1"));
        Assert.Empty(Engine.Errors);
    }

    // After a level with an achievement queued: the second tap leaves, and speeds nothing up.
    [Fact]
    public void GiftBoxLeavesForTheQueuedAchievementsAtNormalSpeed()
    {
        Play play = new Play(seed: 15);
        // With an achievement queued after a level, the gift box leaves for AchAfterGame instead
        // of the store.
        Play.Script<achChk>("FileManager").showAfterGame.Push(45);
        play.Run("send FileManager PrevScene mainGameScene", "load giftBoxScene", "click switchScene", "wait 3.5");
        Assert.Contains("scene AchAfterGame loaded", play.Run("click switchScene"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GiftBoxTrophyIsOneThePlayerDoesNotOwn()
    {
        Play play = new Play(seed: 11);
        // Trophies 0 to 6 are owned, so the only one left to give is slot 7.
        for (int t = 0; t < 7; t++) Add("trophy", t, 1);
        play.Run("load StoreMenuScene", "frames 2", "click TradeGiftBox", "frames 2");
        Assert.Equal("Spice Bag", Play.Script<randomBox>("Main Camera").spawnItem);
        Assert.Contains("trophy:1,1,1,1,1,1,1,1", play.SaveFile);
    }

    [Fact]
    public void GiftBoxGemsReachingTenEarnTheGemAchievement()
    {
        Play play = new Play(seed: 86);
        // Gems go 1 + 9 = 10 before the box. The box's cost and its gem prize leave ten again.
        Add("currCurr", 4, 9);
        play.Run("load StoreMenuScene", "frames 2", "click TradeGiftBox", "frames 2");
        Assert.Equal("Gem", Play.Script<randomBox>("Main Camera").spawnItem);
        // Sixty-three zeros put the 1 at slot 63, with every earlier slot still unearned.
        Assert.Contains("achs:" + string.Join(",", new string('0', 63).ToCharArray()) + ",1,0", play.SaveFile);
    }

    [Fact]
    public void StatsAndTrophiesShowTheSaveFile()
    {
        Play play = new Play();
        Add("trophy", 2, 1);
        Add("lvlComp", 0, 1);
        Add("bldArr", 4, 2);
        Add("epoch", 0, 1);
        string stats = play.Run("load MenuScene", "frames 1", "list Text");
        Assert.Contains("EpochText (0.0, 0.0, 0.0) text \"Era : 2\"", stats);
        Assert.Contains("LevelsCompleteText (0.0, 0.0, 0.0) text \"Levels Completed : 1\"", stats);
        Assert.Contains("TextTrophy (0.0, 0.0, 0.0) text \"1\"", stats);
        Assert.Contains("TextBuilding (0.0, 0.0, 0.0) text \"1\"", stats);

        string shown = play.Run("load TrophyScene", "frames 1", "list Trophy");
        // Trophy slot 2 lists as Trophy3Sword, since names count from 1; the unowned slot 0 is not
        // listed.
        Assert.Contains("Trophy3Sword", shown);
        Assert.DoesNotContain("Trophy1Charkha", shown);
        play.Run("press Wall5Kohinoor", "move -10 0", "release", "wait 4");
        // The drag turns the camera half round, to 180 degrees about y.
        Assert.Equal(180f, GameObject.Find("Main Camera").transform.eulerAngles.y, 1);
        Assert.Contains("scene MenuScene loaded", play.Run("click BackButton", "frames 1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CreditsScrollPauseWhilePressedWrapAndGoBackAndButtonsShrinkWhilePressed()
    {
        Play play = new Play();
        play.Run("load CreditsScene", "wait 5");
        Transform list = GameObject.Find("GameObject").transform;
        float y = list.position.y;
        Assert.InRange(y, 19f, 20f);
        // While pressed the list stops moving.
        play.Run("press -", "wait 1");
        Assert.Equal(y, list.position.y);
        play.Run("release", "wait 30");
        // After release it scrolls on and wraps instead of running off the bottom.
        Assert.InRange(list.position.y, -30f, y);
        Assert.Contains("scene MenuScene loaded", play.Run("click backCredits"));

        play.Run("load StoreMenuScene", "frames 1", "press TradeGold");
        Transform button = GameObject.Find("TradeGold").transform;
        // A pressed button shrinks to 95% and returns to full size on release.
        Assert.Equal(0.95f, button.localScale.x, 3);
        play.Run("release");
        Assert.Equal(1f, button.localScale.x);
        Assert.Empty(Engine.Errors);
    }
}
