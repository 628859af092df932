/*
 * Tests IAPManager's remove-ads purchase in the home scene. The StandInStore flags are set before
 * Open and decide whether the store starts and whether it pays. A result stays in resultText for
 * two seconds. A paid purchase sets "rmvd" and hides RemoveAdsButton, and a saved "rmvd" keeps the
 * store from starting.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : SceneTest
{
    [Fact]
    public void BuyingOnTheStandInStoreIsDeclined()
    {
        Open();
        iap.BuyRAds();
        Assert.Equal("purchase failed", iap.resultText.text);
        // This runs 60 frames at 30 a second, enough for the message to clear.
        Run(2);

        Assert.Equal("", iap.resultText.text);
        Assert.True(iap.RemoveAdsButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("rmvd"));
    }

    [Fact]
    public void APaidPurchaseRemovesTheAdsAndThanks()
    {
        StandInStore.paying = true;
        Open();
        iap.BuyRAds();
        Assert.Equal("purchasing completed", iap.resultText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("rmvd"));
        Assert.False(iap.RemoveAdsButton.activeSelf);
        Run(2);

        // After two seconds the completion message is replaced by thanks instead of being cleared.
        Assert.Equal("thank you for your purchase", iap.resultText.text);
    }

    [Fact]
    public void APurchaseAfterTheSceneIsLoadedAgainReachesTheNewScene()
    {
        StandInStore.paying = true;
        Open();
        // Back from the levels: the scene's objects are new, the game goes on.
        Host.Reset();
        Open();
        // iap now reads the second scene's manager, so the result must reach that scene's objects.
        iap.BuyRAds();

        Assert.Equal("purchasing completed", iap.resultText.text);
        Assert.False(iap.RemoveAdsButton.activeSelf);
    }

    [Fact]
    public void RemovedAdsHideTheButtonAndStartNoStore()
    {
        PlayerPrefs.SetInt("rmvd", 1);
        Open();
        Assert.False(iap.RemoveAdsButton.activeSelf);

        // No store was started, so restoring fails as not initialized.
        iap.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", output.ToString());
    }

    [Fact]
    public void AStoreThatFailsToStartSaysConnectionFailed()
    {
        StandInStore.unavailable = true;
        Open();
        Assert.Equal("connection failed", iap.resultText.text);
        Run(2);
        Assert.Equal("", iap.resultText.text);

        iap.BuyRAds();
        Assert.Equal("connection failed", iap.resultText.text);
    }

    [Fact]
    public void RestoringIsNotSupportedHere()
    {
        Open();
        iap.RestorePurchases();

        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", output.ToString());
    }
}
