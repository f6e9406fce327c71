/*
 * Declares a server reference and a public gem object, with no behaviour.
 */
using UnityEngine;
using Boo.Lang.Runtime;


[System.Serializable]
public class SelDiffGems2 : MonoBehaviour
{
private server stFuS;
public GameObject gItem;
}
