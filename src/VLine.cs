/*
 * Pairs two VInt2 values, point and direction, with no behaviour.
 */
using UnityEngine;

public class VLine
{
    public VInt2 point;
    public VInt2 direction;


}
