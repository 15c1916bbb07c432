using System.Collections.Generic;

/// <summary>
/// Both players' balls per frame of one game, scored as ten-pin bowling: a strike scores 10 plus
/// the next two balls, a spare 10 plus the next ball, and the last frame takes up to three balls.
/// </summary>
public class BowlingGame
{
	private const int Pins = 10;

	private int framesCount;
	private List<int>[] myFrames;
	private List<int>[] opponentFrames;

	public BowlingGame(int framesCount)
	{
		this.framesCount = framesCount;
		myFrames = NewFrames();
		opponentFrames = NewFrames();
	}

	/// <summary>
	/// Zero-based index of the frame the player is in (the last frame once the game is over).
	/// </summary>
	public int Frame
	{
		get { return CurrentFrame(myFrames); }
	}

	public int OpponentFrame
	{
		get { return CurrentFrame(opponentFrames); }
	}

	/// <summary>
	/// Records a ball in the player's current frame; a ball after the game is over is left out.
	/// </summary>
	public void AddThrow(bool mine, int pins)
	{
		List<int>[] frames = mine ? myFrames : opponentFrames;
		int frame = CurrentFrame(frames);
		if (!IsComplete(frames, frame))
		{
			frames[frame].Add(pins);
		}
	}

	/// <summary>
	/// The pins that the player's earlier balls knocked down from the rack now standing: 0 when the
	/// next ball starts a new rack (a new frame, or in the last frame after a strike or a spare).
	/// </summary>
	public int PinsDownInRack(bool mine)
	{
		List<int>[] frames = mine ? myFrames : opponentFrames;
		int down = 0;
		foreach (int pins in frames[CurrentFrame(frames)])
		{
			down = (down + pins) % Pins;
		}
		return down;
	}

	/// <summary>
	/// True once the player's last frame is complete.
	/// </summary>
	public bool IsOver(bool mine)
	{
		return IsComplete(mine ? myFrames : opponentFrames, framesCount - 1);
	}

	/// <summary>
	/// The balls of a frame.
	/// </summary>
	public List<int> GetThrows(bool mine, int frame)
	{
		return (mine ? myFrames : opponentFrames)[frame];
	}

	/// <summary>
	/// The player's score over the first framesCount frames, with the bonus balls thrown so far.
	/// </summary>
	public int GetFrameScores(bool mine, int framesCount, object unused)
	{
		List<int>[] frames = mine ? myFrames : opponentFrames;
		List<int> balls = new List<int>();
		foreach (List<int> frame in frames)
		{
			balls.AddRange(frame);
		}

		int score = 0;
		int ball = 0;
		for (int i = 0; i < framesCount && i < frames.Length; i++)
		{
			List<int> frame = frames[i];
			score += Sum(frame, 0, frame.Count);
			if (i < this.framesCount - 1 && frame.Count > 0)
			{
				if (frame[0] == Pins)
				{
					score += Sum(balls, ball + 1, 2);
				}
				else if (frame.Count == 2 && frame[0] + frame[1] == Pins)
				{
					score += Sum(balls, ball + 2, 1);
				}
			}
			ball += frame.Count;
		}
		return score;
	}

	private List<int>[] NewFrames()
	{
		List<int>[] frames = new List<int>[framesCount];
		for (int i = 0; i < framesCount; i++)
		{
			frames[i] = new List<int>();
		}
		return frames;
	}

	private int CurrentFrame(List<int>[] frames)
	{
		int frame = 0;
		while (frame < framesCount - 1 && IsComplete(frames, frame))
		{
			frame++;
		}
		return frame;
	}

	/// <summary>
	/// A frame ends with a strike or its second ball; the last frame gets a third ball after a
	/// strike or a spare.
	/// </summary>
	private bool IsComplete(List<int>[] frames, int frame)
	{
		List<int> balls = frames[frame];
		if (frame < framesCount - 1)
		{
			return balls.Count == 2 || (balls.Count == 1 && balls[0] == Pins);
		}
		return balls.Count == 3 || (balls.Count == 2 && balls[0] + balls[1] < Pins);
	}

	private static int Sum(List<int> balls, int start, int count)
	{
		int sum = 0;
		for (int i = start; i < start + count && i < balls.Count; i++)
		{
			sum += balls[i];
		}
		return sum;
	}
}
