using System;

/// <summary>
/// The player's record on one level at one difficulty: best stars, score, subwave and winning
/// time, and the number of attempts.
/// </summary>
public class LevelDifficultyProgress
{
    public int stars;
    public int attempts;
    public int score;
    public int subwave;

    /// <summary>
    /// Fastest winning time in seconds; 0 until the level is won.
    /// </summary>
    public double time;

    /// <summary>
    /// Counts the attempt and keeps the best of each result; only a win with stars sets a time.
    /// </summary>
    public void Update(int starCount, double time_, int subwave_, int score_)
    {
        attempts++;
        stars = Math.Max(stars, starCount);
        score = Math.Max(score, score_);
        subwave = Math.Max(subwave, subwave_);
        if (starCount > 0 && (time <= 0 || time_ < time))
        {
            time = time_;
        }
    }
}
