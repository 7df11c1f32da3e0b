/*
 * Draws a shrinking time bar with IMGUI and tracks elapsed level time with pauses left out.
 * Elapsed time is timeSinceLevelLoad minus start minus the summed paused_seconds. SetTimeDuration
 * must be called before StartTimer so that widthPerSecond is set; otherwise the bar stays full.
 * Toggle returns true once for each further timeDelay seconds that pass.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private double start = -1;
	private double startTime = -1;
	private bool isStarted = false;
	public bool isPaused = false;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	private float timeDelay = 0;
	
	private float widthPerSecond = 0;

	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;

	private Rect timebar_rect;

	/// <summary>
	/// Loads the textures and sets up the bar when the object wakes, as the engine allows no
	/// loading in a MonoBehaviour constructor.
	/// </summary>
	void Awake()
	{ 
		texture_gameplay_timebar_clock = (Texture2D) Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
		texture_gameplay_timebar = (Texture2D) Resources.Load("GamePlay/timebar", typeof(Texture2D));			
		texture_gameplay_timerbar_back = (Texture2D) Resources.Load("GamePlay/timebar_back", typeof(Texture2D));

		timebar_rect = new Rect (	Utils.getX (525f),
		                           Utils.getY (25f),
		                           Utils.getX (texture_gameplay_timebar.width),
		                           Utils.getY (texture_gameplay_timebar.height));

	}

	public void ResetTime()
	{ 
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start = Time.timeSinceLevelLoad;
	}

	private void OnGUI()
	{
		// Depth 2 orders this GUI against other OnGUI scripts; lower depths draw on top.
		GUI.depth = 2;

		// The back, then the bar, then the clock are drawn, so later textures overlap earlier
		// ones.
		DrawBackground (520f,
		                20f,
		                this.texture_gameplay_timerbar_back,
		                -5, -5);
		DrawTimeBarBackground(525f,
		                      25f,
		                      this.texture_gameplay_timebar,
		                      -5, -5);

		DrawBackground(445f,
		               0f,
		               this.texture_gameplay_timebar_clock,
		               -10, -10);

	}
	private void DrawBackground(float x, float y, Texture2D texture, float offsetX, float offsetY)
	{ 
		// An offset of -10 on a 40 px tall texture gives -4, so the drawn height loses a tenth.
		offsetX = texture.width * (offsetX / 100);
		offsetY = texture.height * (offsetY / 100);
		
		GUI.DrawTexture( new Rect ( 	Utils.getX(x), 
		                           Utils.getY(y), 
		                           
		                           Utils.getX(texture.width),
		                           Utils.getY(texture.height + offsetY)
		                           ),
		                texture);
	}
	void DrawTimeBarBackground(float x, float y, Texture2D texture, float offsetX, float offsetY)
	{ 
		offsetX = Utils.getX(texture.width) * (offsetX / 100);
		offsetY = Utils.getY(texture.height) * (offsetY / 100);
		
		if (!isPaused && isStarted) {
			// The bar loses widthPerSecond pixels a second: a 300 px bar over 60 s loses 5 px a second,
			// empty at 60 s.
			timebar_rect.width = Utils.getX (texture_gameplay_timebar.width) - Utils.getX (widthPerSecond) * ((float)(Time.timeSinceLevelLoad - start - paused_seconds));
		} 			
		GUI.DrawTexture(timebar_rect , texture);
		
	}
	

	public void reset() 
	{
		ResetTime ();
		this.isStarted = false;
		this.isPaused = false;
		this.start_paused_seconds = 0;
		this.paused_seconds = 0;
		this.start = Time.timeSinceLevelLoad;
		this.startTime = 0;
	}

	public void StartTimer()
	{ 
		reset();
		// reset leaves isStarted false, so the bar starts shrinking only once this flag is set.
		this.startTime = 0;
		this.start = Time.timeSinceLevelLoad;
		this.isStarted = true;
	}

	public void Pause()
	{
		this.start_paused_seconds = Time.timeSinceLevelLoad;
		this.isPaused = true;
	}

	public void Resume()
	{
		this.isPaused = false;
		// Each pause span is added on Resume: paused at 10 s and resumed at 14 s adds 4, so
		// elapsed time skips those 4 seconds.
		this.paused_seconds = this.paused_seconds + (Time.timeSinceLevelLoad - this.start_paused_seconds);
	}

	public void SetTimeDuration (float t)
	{
		this.timeDelay = t;

		this.widthPerSecond = texture_gameplay_timebar.width / timeDelay;
	}

	public void Increment(float t)
	{
		// Moving start later cuts elapsed time by t; if start passes the current time, everything
		// resets and isStarted becomes false.
		this.start+=t;
		if(this.start>Time.timeSinceLevelLoad)
		{ 
			reset();
		}
	}

	public void Decrement(float t)
	{
		
		// Moving start earlier adds t to elapsed time; a start below zero causes a full reset,
		// which also stops the bar.
		this.start-=t;
		if(this.start<0)
		{
			reset();
		}
	}
	public int GetElapsedTime()
	{
		// While paused it returns the last computed value, so the figure freezes; the cast
		// truncates, so 12.9 becomes 12.
		if (!isPaused) 
			this.seconds = Time.timeSinceLevelLoad - this.start - this.paused_seconds;
				return (int) this.seconds;
	}

	public bool Toggle() {
		if (!isPaused) 
		{
			this.seconds = Time.timeSinceLevelLoad - this.start - this.paused_seconds;

			// With timeDelay 5, true comes at the first call at 5 s or later; the next comes 5 s
			// after that call's seconds value.
			if (this.seconds - this.startTime >= this.timeDelay) 
			{
				this.startTime = this.seconds;
				return true;
			}
				return false;
		}

		return false;
	}
}
