/// <summary>
/// Holds a cat's evolution targets and answers two questions for its character base: which
/// animations loop (Idle, Walk, Touched and Play) and whether the given requirements allow
/// evolving. CanEvolve expects a CatEvolutionRequirements, which carries the level and the current
/// ball, tower and litterbox names.
/// </summary>
public class CatMetadata : CharacterMetadata
{
    public bool requiredBallHidden;
    public bool requiredTowerHidden;
    public bool requiredLitterboxHidden;

    public string evolutionBall = string.Empty;
    public string evolutionTower = string.Empty;
    public string evolutionLitterbox = string.Empty;

    public override bool IsLoopAnimation(string type)
    {
        return type == "Idle" || type == "Walk" || type == "Touched" || type == "Play";
    }

    public override bool CanEvolve(EvolutionRequirements requirements)
    {
        var req = requirements as CatEvolutionRequirements;
        if (req == null) return false;

        // Any other requirements type fails. The level must reach evolutionLevel, and each
        // non-empty item name must match exactly while an empty one matches anything: with
        // evolutionTower "A", a req.tower of "B" fails.
        return
            evolutionLevel <= req.level &&
            (string.IsNullOrEmpty(evolutionBall) || evolutionBall == req.ball) &&
            (string.IsNullOrEmpty(evolutionTower) || evolutionTower == req.tower) &&
            (string.IsNullOrEmpty(evolutionLitterbox) || evolutionLitterbox == req.litterbox);
    }
}

public class CatEvolutionRequirements : EvolutionRequirements
{
    private string _ball;
    private string _tower;
    private string _litterbox;

    public CatEvolutionRequirements(int level, string ball, string tower, string litterbox)
        : base(level)
    {
        _ball = ball;
        _tower = tower;
        _litterbox = litterbox;
    }

    public string ball
    {
        get { return _ball; }
    }

    public string tower
    {
        get { return _tower; }
    }

    public string litterbox
    {
        get { return _litterbox; }
    }
}
