/*
 * Declares one public rewarded_Video method; calling it returns without changing any state.
 */
using UnityEngine;

public class Rewarded_Video : MonoBehaviour
{
    public void rewarded_Video()
    {

    }
}
