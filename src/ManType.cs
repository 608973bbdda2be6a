/*
 * Picks a figure kind from an integer code and maps each kind to sprite names, walk frames and
 * idle durations. New draws the kind from a random number whose outcomes widen as openCount grows,
 * and level figures always get COMMON, the default 0. The lookup methods test the codes in turn;
 * an unknown code gets an empty name, null frames or 0 idle time. New never picks BUSS.
 */
using System;
using UnityEngine;

public class ManType
{
	public const int COMMON = 0;

	public const int BIG = 1;

	public const int QUN = 2;

	public const int DOG = 3;

	public const int BUSS = 4;

	public int type;

	/// <summary>
	/// Random.Range(0, 5) gives 0 to 4. Below 5 opens, BIG is 1 in 5. From 5 to 8, BIG and QUN are
	/// 1 in 5 each. Above 8, BIG, QUN and DOG are 1 in 5 each, so openCount 9 with random 2 gives
	/// DOG. All other draws leave COMMON.
	/// </summary>
	public static ManType New(int openCount, bool isLevel)
	{
		ManType manType = new ManType();
		if (isLevel)
		{
			return manType;
		}
		else
		{
			int random = UnityEngine.Random.Range(0, 5);
			if (openCount < 5)
			{
				if (random == 1)
				{
					manType.type = BIG;
				}
				return manType;
			}
			else
			{
				if (openCount <= 8)
				{
					if (random == 0)
					{
						manType.type = BIG;
					}
					else
					{
						if (random == 1)
						{
							manType.type = QUN;
						}
					}
					return manType;
				}
				else
				{
					if (random == 0)
					{
						manType.type = BIG;
					}
					else
					{
						if (random == 1)
						{
							manType.type = QUN;
						}
						else
						{
							if (random == 2)
							{
								manType.type = DOG;
							}
						}
					}
					return manType;
				}
			}
		}
	}

	public string IdleSprite()
	{
		if (type != COMMON)
		{
			if (type != BIG)
			{
				if (type != QUN)
				{
					if (type != DOG)
					{
						if (type != BUSS)
						{
							return string.Empty;
						}
						else
						{
							return "30300_1";
						}
					}
					else
					{
						return "30200_1";
					}
				}
				else
				{
					return "30100_1";
				}
			}
			else
			{
				return "30003_1";
			}
		}
		else
		{
			return "30000_1";
		}
	}

	/// <summary>
	/// COMMON walks through four frames; the other kinds alternate two frames, the second being
	/// their idle sprite, so a walk cycle ends on the idle pose.
	/// </summary>
	public string[] MoveSprites()
	{
		if (type != COMMON)
		{
			if (type != BIG)
			{
				if (type != QUN)
				{
					if (type != DOG)
					{
						if (type != BUSS)
						{
							return null;
						}
						else
						{
							return new string[]
							{
								"30300_2",
								"30300_1"
							};
						}
					}
					else
					{
						return new string[]
						{
							"30200_2",
							"30200_1"
						};
					}
				}
				else
				{
					return new string[]
					{
						"30100_2",
						"30100_1"
					};
				}
			}
			else
			{
				return new string[]
				{
					"30003_2",
					"30003_1"
				};
			}
		}
		else
		{
			return new string[]
			{
				"30002_1",
				"30002_2",
				"30002_3",
				"30002_4"
			};
		}
	}

	public string DieSprite()
	{
		if (type != COMMON)
		{
			if (type != BIG)
			{
				if (type != QUN)
				{
					if (type != DOG)
					{
						if (type != BUSS)
						{
							return string.Empty;
						}
						else
						{
							return "30300_3";
						}
					}
					else
					{
						return "30200_3";
					}
				}
				else
				{
					return "30100_3";
				}
			}
			else
			{
				return "30004_1";
			}
		}
		else
		{
			return "30001_1";
		}
	}

	/// <summary>
	/// Pause in seconds between wandering steps; BUSS waits longest at 8 to 16 s, COMMON shortest
	/// at 0.3 to 2 s.
	/// </summary>
	public float IdleTime()
	{
		if (type != COMMON)
		{
			if (type != BIG)
			{
				if (type != QUN)
				{
					if (type != DOG)
					{
						if (type != BUSS)
						{
							return 0f;
						}
						else
						{
							return UnityEngine.Random.Range(8f, 16f);
						}
					}
					else
					{
						return UnityEngine.Random.Range(2f, 4f);
					}
				}
				else
				{
					return UnityEngine.Random.Range(4f, 8f);
				}
			}
			else
			{
				return UnityEngine.Random.Range(1f, 2f);
			}
		}
		else
		{
			return UnityEngine.Random.Range(0.3f, 2f);
		}
	}
}
