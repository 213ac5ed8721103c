// Stand-in for the ad network's SDK, a service that is not rebuilt: one ad unit (banner,
// rectangle, interstitial, rewarded video or promotion) loads after a short simulated delay while
// the device is online and fails while it is offline, and prints each ad it shows or hides.
using System;
using StandIn;

namespace AdNetwork
{
    public class Ad
    {
        public const float LoadTime = 1f;
        public const float VideoTime = 2f;

        private readonly string kind;
        private int generation;
        private bool dropped;

        public bool loaded { get; private set; }

        public Ad(string kind)
        {
            this.kind = kind;
        }

        /// <summary>Calls done(true) once loaded, or done(false) when the device was offline.</summary>
        public void Load(Action<bool> done)
        {
            int g = ++generation;
            Engine.After(LoadTime, null, () =>
            {
                if (g != generation) return;
                loaded = Engine.Online;
                Engine.Print("ad " + kind + (loaded ? " loaded" : " failed to load"));
                done?.Invoke(loaded);
            });
        }

        public void Show() => Engine.Print("ad " + kind + " shown");

        public void Hide() => Engine.Print("ad " + kind + " hidden");

        /// <summary>Plays a loaded video to its end, then calls watched.</summary>
        public void Play(Action watched)
        {
            Engine.Print("ad " + kind + " playing");
            Engine.After(VideoTime, null, () =>
            {
                Engine.Print("ad " + kind + " watched");
                watched();
            });
        }

        /// <summary>Drops the ad; a load still under way is forgotten.</summary>
        public void Destroy()
        {
            generation++;
            loaded = false;
            if (dropped) return;
            dropped = true;
            Engine.Print("ad " + kind + " dropped");
        }
    }
}
