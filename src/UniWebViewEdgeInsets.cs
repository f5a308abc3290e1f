/*
 * Holds four integer insets with value equality. The hash is the sum of the four values, so insets
 * with the same total, such as (1,0,0,0) and (0,1,0,0), share a hash while still comparing
 * unequal; equal insets always hash alike. Both operators call Equals on the left operand, which
 * must therefore not be null, and a right operand of another type or null compares unequal.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UniWebViewEdgeInsets {
    public int top;      // Inset from the top of edge
    public int left;     // Inset from the left of edge
    public int bottom;   // Inset from the bottom of edge
    public int right;    // Inset from the right of edge
    
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
        this.top = aTop;
        this.left = aLeft;
        this.bottom = aBottom;
        this.right = aRight;
    }
    
    public override int GetHashCode() {
        return (this.top + this.left + this.bottom + this.right).GetHashCode();
    }
    
    public override bool Equals (object obj) {
        if (obj == null || GetType () != obj.GetType ()) {
            return false;
        }
        UniWebViewEdgeInsets otherInset = (UniWebViewEdgeInsets)obj;
        return this.top == otherInset.top && this.left == otherInset.left && this.bottom == otherInset.bottom && this.right == otherInset.right;
    }

    public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return inset1.Equals(inset2);
    }
    
    public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return !inset1.Equals(inset2);
    }
}
