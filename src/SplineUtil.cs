using UnityEngine;
public class SplineUtil {
    public static int ClampIndex(int idx, int len) {
        if (idx < 0) {
            idx = 0;
        } else if (idx > len - 1) {
            idx = len - 1;
        }
   
        return idx;
    }
 
    /// <summary>
    /// C# % keeps the dividend's sign, so a negative index is added to len: with len 5, idx -1
    /// gives 4 and idx 7 gives 2.
    /// </summary>
    public static int WrapIndex(int idx, int len) {
        if (idx < 0) {
            idx = (len + idx % len) % len;
        } else if (idx >= len - 1) {
            idx = idx % len;
        }
        return idx;
    }
 
    // Takes a position somewhere along the spline and clamps it to fall within the length of the spline.
    public static float WrapPosition(BaseSpline.SplineWrapMode wrapmode, float pos, float len) {
        switch (wrapmode) {
            // Loop and Repeat shift pos by whole lengths: with len 10, pos -2.5 gives 7.5 and pos
            // 23 gives 3.
            case BaseSpline.SplineWrapMode.Loop :
                if (pos < 0) {
                    int lo = (int) (-pos / len) + 1;
                    pos += lo * len;
                } else if (pos >= len) {
                    int hi = (int) (pos / len);
                    pos -= hi * len;
                }
                break;
            // PingPong runs backwards on odd passes: with len 10, pos 13 gives 7 and pos -3 gives
            // 3, while pos -13 counts two passes and gives 7.
            case BaseSpline.SplineWrapMode.PingPong : 
                if (pos < 0) {
                    int lo = (int) (-pos / len) + 1;
                    if (lo % 2 == 0) { // this is an even-numbered loop - just add the required number of loops
                        pos += lo * len;
                    } else { // it's an odd number - so we should be iterating backwards along the spline
                        pos = (len) - (pos + (lo * len));
                    }
                } else if (pos >= len) {
                    int hi = (int) (pos / len);
                    if (hi % 2 == 0) { // even number of loops - just subtract
                        pos -= hi * len;
                    } else { // number of loops is odd - so we're iterating backwards along the spline
                        pos = len - (pos - (hi * len));
                    }   
                }
                break;
            case BaseSpline.SplineWrapMode.Repeat :
                if (pos < 0) {
                    int lo = (int) (-pos / len) + 1;
                    pos += lo * len;
                } else if (pos >= len) {
                    int hi = (int) (pos / len);
                    pos -= hi * len;
                }
               
                break;
            // Once clamps to [0, len] and keeps len itself, where Loop maps len back to 0.
            case BaseSpline.SplineWrapMode.Once :
                if (pos < 0) {
                    pos = 0;
                } else if (pos > len) {
                    pos = len;
                }
                break;
        }
        return pos;
    }
}
