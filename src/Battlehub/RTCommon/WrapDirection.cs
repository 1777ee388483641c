/*
 * Two-value enum that picks between the X and Z axes as a wrap direction.
 */
using UnityEngine;

namespace Battlehub.RTCommon
{
    public enum WrapDirection
    {
        X,
        Z
    };
}
