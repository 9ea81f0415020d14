// A stand-in for the ad service, not the service: it shows nothing and records each placement shown.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static readonly List<string> shown = new List<string>();
        public static void Show(string placementId) => shown.Add(placementId);
    }
}
