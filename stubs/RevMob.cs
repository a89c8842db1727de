// Stand-in for the RevMob ad SDK (not the service): it says in the log what it would show or open.
using System.Collections.Generic;
using UnityEngine;

public class RevMob {
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName) {
        Debug.Log("RevMob stand-in: started for " + gameObjectName);
        return new RevMob();
    }
    public void ShowFullscreen() { Debug.Log("RevMob stand-in: fullscreen ad"); }
    public RevMobLink CreateLink() { return new RevMobLink(); }
}

public class RevMobLink {
    public void Open() { Debug.Log("RevMob stand-in: link opened"); }
}
