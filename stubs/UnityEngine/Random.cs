// Stand-in for the Unity engine: random numbers (System.Random; the host may reseed through Seed).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		internal static void Seed(int seed) { rng = new System.Random(seed); }


		// Integer version: max is exclusive; equal bounds return min.
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

		// Float version: max is inclusive.
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.x * v.x + v.y * v.y <= 1f)
						return v;
				}
			}
		}
	}
}
