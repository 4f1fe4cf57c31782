/*
 * Serializable value type grouping four Vector4, two Vector2 and three float fields; assignment
 * copies all nine.
 */
using System;
using UnityEngine;

[Serializable]
public struct ParticleSystemMetaData{
	public Vector4 MainTexTillingOffset;
	public Vector4 MaskTexTillingOffset;
	public Vector4 DissolveTexTillingOffset;
	public Vector4 GamTexTillingOffset;
	public Vector2 _DissloveSpeed;
	public Vector2 _MaskSpeed;
	public float _Intensity;
	public float _Soft;
	public float _UR_AlphaRed;
}
