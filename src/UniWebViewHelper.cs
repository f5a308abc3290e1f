/*
 * Reports no retina iOS display: RunningOnRetinaIOS always returns false.
 */
using UnityEngine;

public class UniWebViewHelper {
    public static bool RunningOnRetinaIOS()
    {
        return false;
    }
}
