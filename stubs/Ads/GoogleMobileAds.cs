// Stand-in for the Google Mobile Ads SDK's API classes (not the SDK): the members AdController calls.
// A load succeeds at once and raises its event; a banner records whether it is on screen; a shown
// interstitial holds the screen for a moment, then closes and raises OnAdClosed.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public List<string> TestDevices { get; } = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.TestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static readonly AdSize Banner = new AdSize(320, 50);
        // A smart banner spans the screen's width.
        public static readonly AdSize SmartBanner = new AdSize(-1, 50);
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public string AdUnitId { get; }
        public AdSize Size { get; }
        public AdPosition Position { get; }
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
        }

        // As the SDK does, a loaded banner comes on screen.
        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            IsShown = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => IsShown = IsLoaded;
        public void Hide() => IsShown = false;
    }

    public class InterstitialAd
    {
        public static int ShownCount { get; private set; }

        public string AdUnitId { get; }
        public bool IsShowing { get; private set; }
        bool loaded;
        bool destroyed;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "destroyed" });
                return;
            }
            loaded = true;
        }

        public bool IsLoaded() => loaded && !destroyed;

        // The ad covers the screen and holds the app until it closes.
        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            IsShowing = true;
            ShownCount++;
            Console.WriteLine($"[Interstitial {AdUnitId}] shown");
            Thread.Sleep(500);
            IsShowing = false;
            Console.WriteLine($"[Interstitial {AdUnitId}] closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => destroyed = true;
    }
}
