// Stand-in for the Unity engine: Rect.
namespace UnityEngine
{
	public struct Rect
	{
		float mX, mY, mW, mH;

		public Rect(float x, float y, float width, float height)
		{
			mX = x;
			mY = y;
			mW = width;
			mH = height;
		}

		public float xMin
		{
			get => mX;
			set
			{
				float m = xMax;
				mX = value;
				mW = m - mX;
			}
		}
		public float yMin
		{
			get => mY;
			set
			{
				float m = yMax;
				mY = value;
				mH = m - mY;
			}
		}
		public float xMax { get => mX + mW; set => mW = value - mX; }
		public float yMax { get => mY + mH; set => mH = value - mY; }

		public void Set(float x, float y, float width, float height)
		{
			mX = x;
			mY = y;
			mW = width;
			mH = height;
		}
		public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;
	}
}
