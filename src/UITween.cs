/*
 * Animates a group of UI images while Enabled is true, either pulsing their alpha or scaling their
 * sizes. Turning it off restores full alpha or the sizes captured in Start. FixedUpdate advances a
 * phase that rises to 1 and then wraps to -1. The phase's absolute value, clamped to 0..1, forms a
 * triangle wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITween : MonoBehaviour 
{
	public Type type;
	
	public Image[] sprites;
	
	private Vector2[] originalSizes;
	
	public enum Type
	{
		alpha,
		size
	}

	private bool _enabled;

	public bool Enabled
	{
		set
		{
			if(_enabled != value)
			{
				switch(type)
				{
					case Type.alpha:
						if(!value)
						{
							alpha = 1;
							foreach(Image sprite in sprites)
							{
								Color c = sprite.color;
								c.a = 1;
								sprite.color = c;
							}
						}
					break;
					
					case Type.size:
						if(!value)
						{
							for(int i =0; i< sprites.Length; i++)
							{
								sprites[i].rectTransform.sizeDelta = originalSizes[i];
							}
						}
					break;
				}
				_enabled = value;
			}
		}
		get { return _enabled; }
	}
	// Use this for initialization
	void Start () 
	{
		if(type == Type.size)
		{
		
			originalSizes = new Vector2[sprites.Length];
			for(int i =0; i < sprites.Length; i++)
			{
				originalSizes[i] = sprites[i].rectTransform.sizeDelta;
			}
		}
	}
	
	public float speed;
	
	private float alpha;
	
	private void FixedUpdate()
	{
		if(_enabled)
		{
			alpha += Time.fixedDeltaTime*speed;
			
			if(alpha > 1)
			{
				// For example, a phase of 1.1 becomes -0.9, so the wave falls toward 0 and then
				// rises again.
				alpha -= 2;
			}
			float alphaMenu = Mathf.Clamp01(Mathf.Abs(alpha));
			
			switch(type)
			{
				case Type.alpha:
					foreach(Image sprite in sprites)
					{
						Color c = sprite.color;
						c.a = alphaMenu;
						sprite.color = c;
					}
				break;
				
				case Type.size:
					// Scale runs from 1.25 at a wave value of 0 down to 0.75 at 1.
					float scale = 1.25f - alphaMenu*0.5f;
					
					for(int i =0; i < sprites.Length; i++)
					{
						sprites[i].rectTransform.sizeDelta = originalSizes[i]*scale;
					}
				break;
			}
		}
	}
}
