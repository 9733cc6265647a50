/*
 * Shared helpers: a compass Direction, a map from relative Orders to indices 0 to 3, a scene-name
 * builder, and curves mapping a parameter t to a value.
 */
using System.Collections.Generic;
using UnityEngine;
using BlocksGrammarTranslator;

public static class Utils
{
	public enum Direction
	{
		North,
		East,
		South,
		West
	}

	public static Dictionary<Orders?, int> OrderDirectionParameterToInt = new Dictionary<Orders?, int>()
	{
		{Orders.FRONT, 0},
		{Orders.RIGHT, 1},
		{Orders.BACK, 2},
		{Orders.LEFT, 3}
	};

	/// <summary>
	/// E.g. module 3, level 7 gives "m03level07".
	/// </summary>
	public static string GetSceneName (int moduleNumber, int levelNumber)	
	{
		return ("m" + moduleNumber.ToString("D2") + "level" + levelNumber.ToString ("D2"));
	}

	/// <summary>
	/// 3t² − 2t³: 0 gives 0, 0.5 gives 0.5, 1 gives 1, flat at both ends.
	/// </summary>
	public static float Hermit (float t) 
	{
		return (3.0f * t * t - 2.0f * t * t * t);
	}

	public static float Parabola(float t)
	{
		// Rises from 0 at t=0 to 1 at t=1, levelling off there.
		return - t * t + 2.0f * t; 
	}

	public static float Test1 (float t) 
	{
		return 0.625f * t * t + 0.375f * t;
	}

	public static float Test2 (float t)
	{
		return -6.13f * t * t * t + 9.375f * t * t - 2.125f * t;
	}

	public static float Test3 (float t) 
	{
		if (t < 0.3f)
		{
			return 0.0f;
		}

		if (t > 0.8f)
		{
			return 1.0f;
		}

		return -4.0f * t * t + 6.4f * t - 1.3f;
	}

	public static float Test4 (float t)
	{
		if (t < 0.4f)
		{
			return 0.0f;
		}

		if (t > 0.8)
		{
			return 1.0f;
		}

		return 2.5f * t - 1.0f;
	}

	/// <summary>
	/// Needs ub greater than lb; e.g. lb 0.2, ub 0.6, t 0.4 gives 0.5.
	/// </summary>
	public static float LinearWithBounds (float t, float lb, float ub)
	{
		if (t < lb)
		{
			return 0.0f;
		}

		if (t > ub)
		{
			return 1.0f;
		}

		return (t - lb) / (ub - lb);
	}

	public static float MixedParabola(float t)
	{
		if (t < 0.1f)
		{
			return 0.0f;
		}

		if (t > 0.9f)
		{
			return 1.0f;
		}

		return - t * t + 2.0f * t; 	
	}

}
