/*
 * Lists the crystal types; None is first, so it is zero and the default.
 */
using DragonU3DSDK;
using UnityEngine;


public enum ETTCrystalType
{
    None,
    NT30,
    NT60,
    NT150,
    NT210,
    NT300,
    NT600,
    NT1500,
    NT3000,
}
