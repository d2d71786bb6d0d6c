// Stand-in for the MIBEVO ad plugin's display: ShowNow writes "Ad shown" to the log instead of showing an ad.
using UnityEngine;

public class MIBEVO_Show
{
    private static MIBEVO_Show instance;

    /// <summary>Created on first use.</summary>
    public static MIBEVO_Show Instance => instance ??= new MIBEVO_Show();

    public void ShowNow() => Debug.Log("Ad shown");
}
