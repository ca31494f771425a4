/// <summary>
/// Plain data holder for one level: its number, enemy and player, type, environment, enemy and
/// tower counts, target text, time limit, bonus and completion flag.
/// </summary>
public class Level
{
	public int LevelNumber { get; set; }
	public Enemy enemy { get; set; }
	public Player player { get; set; }
	public LevelType LevelType { get; set; }
	public LevelEnvironment EnviromentType { get; set; }
	public int MaxNumberOfEnemiesAtATime { get; set; }
	public string TargetText { get; set; }
	public int NumberOfEnemies { get; set; }
	public int NumberOfTowers { get; set; }
	public int LevelTime { get; set; }
	public float bonus { get; set; }
    public bool IsCompleted { get; set; }

	public Level ()
	{
	}
}
