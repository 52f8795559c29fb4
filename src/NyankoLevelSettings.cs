/// <summary>
/// The cap is level 40, which LevelManager reads; the table's 41 entries give every level up to the cap
/// the exp needed for the next one.
/// </summary>
public class NyankoLevelSettings : LevelSettings {
    public override int maxLevel {
        get { return 40; }
    }

    /// <summary>
    /// Exp is indexed by level - 1 and clamped to the last entry; for example, level 1 returns 0,
    /// level 2 returns 300, and any level of 41 or above returns 26400.
    /// </summary>
    public override int GetExpForLevel(int level) {
        var table = new[] {
            0,
            300,
            450,
            675,
            900,
            1125,
            1350,
            1575,
            1650,
            1800,
            2100,
            2400,
            2700,
            3000,
            3600,
            4050,
            4500,
            4950,
            5400,
            5850,
            6600,
            7200,
            7800,
            8400,
            9000,
            9600,
            10800,
            11700,
            12600,
            13500,
            14400,
            15300,
            16800,
            18000,
            19200,
            20400,
            21600,
            22800,
            24000,
            25200,
            26400
        };

        // A level of 0 or below gives a negative index and throws.
        return table[System.Math.Min(level - 1, table.Length - 1)];
    }
}
