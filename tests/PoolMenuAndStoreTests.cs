/*
 * Covers smaller pieces of the game: pooling by prefab in ReferanceHandler.Get, clouds turning
 * back at their parent's edges, CounterByReferance.IsFinish, the order of closing steps in
 * GiftPanel, and purchases whose grant depends on IAPMobile's Paid flag.
 */
using BlockBlast;
using UnityEngine;
using Xunit;

public class PoolMenuAndStoreTests : SceneTest
{
    [Fact]
    public void PoolHandsAReleasedObjectOutAgainAndNeverAnActiveOne()
    {
        GameObject prefab = ReferanceHandler.instance.BallPrefab;
        GameObject first = ReferanceHandler.Get(prefab);
        first.SetActive(true);
        // While the first object is active, Get hands out a different one. After the first is
        // deactivated, Get gives the same one back.
        GameObject second = ReferanceHandler.Get(prefab);
        second.SetActive(true);
        Assert.NotSame(first, second);

        first.SetActive(false);
        Assert.Same(first, ReferanceHandler.Get(prefab));
    }

    [Fact]
    public void CloudsPastTheirParentsEdgeTurnBack()
    {
        // The panel is 800 wide and a cloud 200, so the edges lie at -500 and 500.
        Scene.Clouds[0].transform.localPosition = new Vector3(-501, 0, 0);
        Scene.Clouds[1].transform.localPosition = new Vector3(501, 0, 0);
        Scene.Clouds[0].transform.parent.gameObject.SetActive(true);
        // The first step lets each cloud react to the edge it is past. The second is compared
        // against it, so the left cloud must move right and the right one left.
        Engine.Step(1);
        float left = Scene.Clouds[0].transform.localPosition.x;
        float right = Scene.Clouds[1].transform.localPosition.x;
        Engine.Step(1);

        Assert.True(Scene.Clouds[0].transform.localPosition.x > left);
        Assert.True(Scene.Clouds[1].transform.localPosition.x < right);
    }

    [Fact]
    public void CounterIsFinishedAtZeroAndBelowButNotAbove()
    {
        // A fresh counter is finished, so its default value counts as done.
        Assert.True(new CounterByReferance().IsFinish());
        Assert.True(new CounterByReferance { counter = -1 }.IsFinish());
        Assert.False(new CounterByReferance { counter = 1 }.IsFinish());
    }

    [Fact]
    public void GiftPanelRunsOnCloseBeforeItHides()
    {
        GiftPanel gift = Scene.Gift;
        int closes = 0;
        bool shownAtClose = false;
        gift.OnClose = () =>
        {
            closes++;
            shownAtClose = gift.gameObject.activeSelf;
        };
        gift.Show();
        // OnClose runs exactly once, while the panel is still shown, and the panel hides after it.
        gift.CloseOnClick();

        Assert.Equal(1, closes);
        Assert.True(shownAtClose);
        Assert.False(gift.gameObject.activeSelf);
    }

    [Fact]
    public void PurchaseGrantsOnlyWhenTheStoreAnswersPaid()
    {
        int grants = 0;
        // Without Paid the grant action never runs. With Paid set it runs once, already inside
        // BuyIAP.
        IAPController.instance.BuyIAP("extra_moves", () => grants++);
        Assert.Equal(0, grants);

        IAPMobile.instance.Paid = true;
        IAPController.instance.BuyIAP("extra_moves", () => grants++);
        Assert.Equal(1, grants);
    }
}
