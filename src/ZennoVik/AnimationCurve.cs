/*
 * Supplies preset easing curves over normalized time 0 to 1, each starting at value 0 and ending
 * at 1. Every getter builds a new UnityEngine.AnimationCurve from fixed keyframes, so callers
 * never share one instance.
 */
using UnityEngine;

namespace ZennoVik 
{
	/// <summary>
	/// The name matches Unity's curve type, so members write UnityEngine.AnimationCurve in full;
	/// the bare name would mean this class.
	/// </summary>
	public class AnimationCurve
	{
		
		/// <summary>
		/// The key at time 0.2 dips to -0.2, so the value runs below the start before rising to 1.
		/// </summary>
		public static UnityEngine.AnimationCurve EaseInBack
		{
			get{
				return new UnityEngine.AnimationCurve( 
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.2f, -0.2f ),
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		public static UnityEngine.AnimationCurve EaseInOutBack
		{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.2f, -0.2f ),
					new Keyframe( 0.8f, 1.2f ),
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		/// <summary>
		/// Overshoots to 1.2 at time 0.8, then settles back to 1.
		/// </summary>
		public static UnityEngine.AnimationCurve EaseOutBack
		{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.8f, 1.2f ),
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		public static UnityEngine.AnimationCurve EaseInQuad
		{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.33f, 0.2f ), 
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		public static UnityEngine.AnimationCurve EaseInOutQuad{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.33f, 0.2f ), 
					new Keyframe( 0.66f, 0.8f ), 
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		public static UnityEngine.AnimationCurve EaseOutQuad{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.66f, 0.8f ), 
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		/// <summary>
		/// Against the quad preset, the key at time 0.33 holds 0.1 instead of 0.2, so the start is
		/// slower.
		/// </summary>
		public static UnityEngine.AnimationCurve EaseInCubic{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.33f, 0.1f ), 
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		public static UnityEngine.AnimationCurve EaseInOutCubic{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.33f, 0.1f ), 
					new Keyframe( 0.66f, 0.9f ), 
					new Keyframe( 1f, 1f ) 
				);
			}
		}
		public static UnityEngine.AnimationCurve EaseOutCubic{
			get{
				return new UnityEngine.AnimationCurve(
					new Keyframe( 0f, 0f ), 
					new Keyframe( 0.66f, 0.9f ), 
					new Keyframe( 1f, 1f ) 
				);
			}
		}
	}
}
