// Stand-in for the share service: nothing is posted; it prints what the share sheet would offer.
using UnityEngine;

public class SocialNetworks
{
    public static void ShareURL(string title, string url)
    {
        MonoBehaviour.print("share: " + title + " " + url);
    }
}
