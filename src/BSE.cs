/*
 * Easing curves that turn a progress fraction t, expected in 0..1, into an eased fraction.
 * Subclasses override upDateTime, and BSGameObjectMove calls it once per axis each frame; Bezierat
 * is a separate static cubic Bezier evaluator.
 */
using UnityEngine;

namespace WelroTro.BSEase
{
	//执行动画的类
	public class BSEaseRate
	{
		//基类
		public  virtual float upDateTime(float time)
		{
		    return time;
		}

	    //公式（1-t）3次方a+3t（1-t）2次方b+3t2（1-t）c+t3次方d
	    public static float Bezierat(float a, float b, float c, float d, float t)
	    {
	        // Cubic Bernstein form: t=0 returns a and t=1 returns d, so b and c only bend the
	        // curve between them.
	        return (Mathf.Pow(1 - t, 3) * a +
	                3 * t * (Mathf.Pow(1 - t, 2)) * b +
	                3 * Mathf.Pow(t, 2) * (1 - t) * c +
	                Mathf.Pow(t, 3) * d);
	    }
		
	}

	public class BSEaseBackIn:BSEaseRate
	{	
		public BSEaseBackIn ()
		{
		}

		public override float upDateTime (float time) 
		{	
			float num = 1.70158f;
			// Ends at 0 and 1 but dips below zero early: t=0.5 gives about -0.088.
			return time * time * ((num + 1) * time - num);
		}
	}

	public class BSEaseBackOut:BSEaseRate{

		public BSEaseBackOut ()
		{
		}

		public override float upDateTime (float time) 
		{	
			float num = 1.70158f;
	        time--;
	        return (time * time * ((num + 1) * time + num) + 1);
		}
	}
	
	public class BSEaseBackInOut:BSEaseRate
	{
		public BSEaseBackInOut ()
		{
		}

		public override float upDateTime (float time) 
		{	
			
			float num = 2.5949094f;
	        time *= 2f;
	        if (time < 1f)
	        {
	            return (((time * time) * (((num + 1f) * time) - num)) / 2f);
	        }
	        time -= 2f;
	        // At t=0.5 time becomes 1 and takes this branch, giving 0.5, so the two halves meet at
	        // the midpoint.
	        return (((time * time) * (((num + 1f) * time) + num)) / 2f + 1f);
		}

	}

}
