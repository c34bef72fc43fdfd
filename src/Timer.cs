using System;

/// <summary> 지정된 시간 간격으로 이벤트를 발생시키는 타이머 화한 클래스입니다 </summary>
public class Timer
{
	long initTime;
	public int haltTime, interval;
	bool halt;	// 멈춘 상태인지 체크
	int lastCheckFrame;  // 마지막으로 체크한 프레임

	/// <param name="i">밀리세컨드 단위의 주기입니다. 1보다 작으면 1로 변경됩니다.</param>
	public Timer(int i)
	{
		initTime = getTick();
		if (i <= 0)
			i = 1;
		interval = i;
	}

	/// <param name="i">초 단위의 주기입니다. 0 이하이면 1로 변경됩니다.</param>
	public Timer(float i)
	{
		initTime = getTick();
		if (i <= 0)
			i = 1;
		// Seconds are turned into milliseconds; 0 or less becomes one second, not one millisecond.
		interval = (int)(i * 1000);
	}

	/// <summary> 1970년 1월 1일 기준으로 흐른 초를 반환합니다 </summary>
	public static int stamp
	{
		get { return (int)DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).TotalSeconds; }
	}

	/// <summary> 타이머를 재 설정합니다. </summary>
	/// <param name="i"> 0 이하이면 1로 변경됩니다. </param>
	public void resetTimer(int i)
	{
		initTime = getTick();
		if (i <= 0)
			i = 1;
		interval = i;
		lastCheckFrame = 0;
	}

	/// <summary> 타이머 일시 정지 </summary>
	public void pause()
	{
		if (!halt)
		{
			// The elapsed time is frozen at the pause point and later read back by getInterval.
			haltTime = (int)(getTick() - initTime);
			halt = true;
		}
	}

	/// <summary> 타이머 시작 </summary>
	public void resume()
	{
		if (halt)
		{
			halt = false;
			// Moving the start forward by the paused span makes the time spent paused not count.
			initTime = getTick() - haltTime;
		}
	}

	/// <summary> 타이머 리셋 </summary>
	public void reset()
	{
		initTime = getTick();
		halt = false;
		this.lastCheckFrame = 0;
	}

	/// <summary> 전체 타이머 동작 주기에서 몇번째 주기인지 알아냅니다. </summary>
	public int getFrame()
	{
		return getInterval() / interval;
	}

	/// <summary> 현재 시간을 밀리초로 반환합니다 </summary>
	public static long getTick()
	{
		return DateTime.Now.Ticks / 10000;
	}

	/// <summary> 타이머의 주기를 특정 주기 수로 강제 변경합니다. </summary>
	/// <param name="f"> 주기 수 </param>
	public void setFrame(int f)
	{
		if (f < 0)
			f = 0;
		// Sets the elapsed time to exactly f periods, so getFrame returns f at once.
		initTime = getTick() - interval * f;
	}
	
	/// <summary> 타이머 주기를 변경합니다 </summary>
	/// <param name="d"> 지연시간 (밀리세컨드) </param>
	public void setDelay(int d)
	{
		// Rescales elapsed time so the current period count survives the change, uses the old
		// interval, and runs before d is clamped, so a d of zero or less makes the elapsed time
		// zero.
		initTime = getTick() - (long)getInterval() * d / interval;
		// 나누기시 분모가 0이 되지 않도록
		if (d <= 0)
			d = 1;
		interval = d;
	}

	/// <summary> 다음 주기까지 몇 ms 남았는지 반환합니다 </summary>
	public int getLeft()
	{
		return interval - getInterval() % interval;
	}

	/// <summary> 주기가 지났는지 여부를 반환합니다 </summary>
	public bool isNextFrame()
	{
		if (halt)
			return false;

		int curr = this.getFrame();
		// Returns true only once per new period; several periods passed between checks still count
		// as one.
		if (curr > lastCheckFrame)
		{
			lastCheckFrame = curr;
			return true;
		}
		else
			return false;
	}

	/// <summary> 밀리초 단위로 타이머 시작 기준으로 흐른 시간을 반환합니다 </summary>
	public int getInterval()
	{
		if (halt)
			return haltTime;
		return (int)(getTick() - initTime);
	}

	/// <summary> 입력된 시간 기준으로 최대, 최소 반환 </summary>
	/// <param name="min"> 최소값 </param>
	/// <param name="max"> 최대값 </param>
	/// <param name="delay"> 밀리초 단위의 시간 주기입니다 </param>
	/// <returns></returns>
	public static int getFrame(int min, int max, int delay)
	{
		return getFrame(min, max, delay, null);
	}
	/// <summary> 입력된 시간 기준으로 최대, 최소 반환 </summary>
	/// <param name="min"> 최소값 </param>
	/// <param name="max"> 최대값 </param>
	/// <param name="delay"> 밀리초 단위의 시간 주기입니다 </param>
	/// <param name="timer"> 기준이 될 타이머</param>
	/// <returns></returns>
	public static int getFrame(int min, int max, int delay, Timer timer)
	{
		// 매개변수로 받은 타이머가 없으면 틱 기준으로 반환
		if (timer == null)
			return (int)(getTick() / delay % (max - min + 1) + min);
		return timer.getInterval() / delay % (max - min + 1) + min;
	}

	/// <summary> 입력된 시간 기준으로 최대, 최소 기준으로 루프하는 프레임 반환 </summary>
	/// <param name="min"> 최소값 </param>
	/// <param name="max"> 최대값 </param>
	/// <param name="delay"> 밀리초 단위의 시간 주기입니다 </param>
	public static int getFrameLoop(int min, int max, int delay)
	{
		return getFrameLoop(min, max, delay, null);
	}
	/// <summary> 입력된 시간 기준으로 최대, 최소 기준으로 루프하는 프레임 반환 </summary>
	/// <param name="min"> 최소값 </param>
	/// <param name="max"> 최대값 </param>
	/// <param name="delay"> 밀리초 단위의 시간 주기입니다 </param>
	/// <param name="timer"> 기준이 될 타이머</param>
	public static int getFrameLoop(int min, int max, int delay, Timer timer)
	{
		if (timer == null)
			min = (int)(getTick() / delay % ((max - min) * 2))+min;
		else
			min = timer.getInterval() / delay % ((max - min) * 2)+min;
		// Steps past max mirror back, so values go min up to max and back down. Example: min 0,
		// max 3 gives 0,1,2,3,2,1 repeating.
		if (min > max)
			return max - min + max;
		else
			return min;
	}

	/// <summary> 타이머 주기를 반환합니다 </summary>
	public int getDelay()
	{
		return interval;
	}

	/// <summary> 타이머 자체를 복사하여 반환 </summary>
	/// <returns></returns>
	public Timer getTimer()
	{
		// Copies all state, including pause and the last checked period, so the copy runs on its
		// own from the same point.
		return new Timer(this.interval) 
		{ 
			initTime = this.initTime, 
			haltTime = this.haltTime, 
			halt = this.halt, 
			lastCheckFrame = this.lastCheckFrame 
		};
	}

	/// <summary> 타이머가 일시정지 상태이면 true </summary>
	/// <returns></returns>
	public bool isPause()
	{
		return halt;
	}
}
