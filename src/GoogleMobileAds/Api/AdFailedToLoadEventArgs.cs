/*
 * Event arguments that carry a single settable Message string for ad-load failure events.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
		public AdFailedToLoadEventArgs()
		{
		}
        public string Message { get; set; }
    }
}
