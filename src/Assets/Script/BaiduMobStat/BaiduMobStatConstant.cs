/*
 * Declares one enum whose four members count up from 0 at LaserMan.
 */
using UnityEngine;

public enum IronManType
{
    LaserMan=0,
    MissileMan,
    FirstMan,
	SanDMan
}
