// Stand-in for Tenjin's install-tracking SDK (BaseTenjin and AndroidTenjin): a service that is
// not rebuilt; it prints the connect and each event with its name.
using StandIn;
using UnityEngine;

public abstract class BaseTenjin : MonoBehaviour
{
    protected string apiKey;

    public virtual void Init(string apiKey) => this.apiKey = apiKey;

    public virtual void Connect() => Engine.Print("tenjin connect");

    public virtual void SendEvent(string eventName) => Engine.Print("tenjin event " + eventName);
}

public class AndroidTenjin : BaseTenjin
{
}
