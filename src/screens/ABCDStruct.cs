/*
 * Groups four unsigned 32-bit values named A, B, C and D.
 */
using UnityEngine;

struct ABCDStruct
{
	public uint A, B, C, D;
}
