/*
 * Serializable pair of a shader property name and a flag marking it as normal.
 */
using System;
using UnityEngine;

[Serializable]
public class ShaderProperties
{
	public bool markAsNormal = false;
	public string propertyName = string.Empty;

	public ShaderProperties(bool normal, string name)
	{
		markAsNormal = normal;
		propertyName = name;
	}
}
