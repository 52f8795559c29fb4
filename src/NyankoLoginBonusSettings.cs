/*
 * Login bonus rules and their localized text. Cumulative logins give 10 boosters on every 100th
 * day, 3 on other multiples of 10, and a booster plus 100 money on days 1 to 5. A streak pays 50
 * to 200 money, with a booster on days 3 and 5 and on every day from 7. Absences of 7, 14 or 30
 * days pay increasing amounts. The Format methods build strings from these same dictionaries and
 * add the next day's reward where the text needs it.
 */
using System.Collections.Generic;
using System.Linq;


public class NyankoLoginBonusSettings : LoginBonusSettings {
    public override Dictionary<string, int> GetCumulativeBonus(int days) {
        // 100日ごとに特別ボーナス
        if (days % 100 == 0) {
            return new Dictionary<string, int> {
                {"booster", 10}
            };
        }

        // 10日ごとに特別ボーナス
        if (days % 10 == 0) {
            return new Dictionary<string, int> {
                {"booster", 3}
            };
        }

        // ダッシュキャンペーン
        if (days <= 5) {
            return new Dictionary<string, int> {
                {"booster", 1},
                {"money", 100}
            };
        }

        return new Dictionary<string, int>();
    }

    public override Dictionary<string, int> GetConsecutiveBonus(int days) {
        if (days >= 7) {
            return new Dictionary<string, int> {
                {"money", 200},
                {"booster", 1}
            };
        }

        if (days == 6) {
            return new Dictionary<string, int> {
                {"money", 200}
            };
        }

        if (days == 5) {
            return new Dictionary<string, int> {
                {"money", 150},
                {"booster", 1}
            };
        }

        if (days == 4) {
            return new Dictionary<string, int> {
                {"money", 150}
            };
        }

        if (days == 3) {
            return new Dictionary<string, int> {
                {"money", 100},
                {"booster", 1}
            };
        }

        if (days == 2) {
            return new Dictionary<string, int> {
                {"money", 100}
            };
        }

        // Day 1, and any value below 2, earns 50 money.
        return new Dictionary<string, int> {
            {"money", 50}
        };
    }

    /// <summary>
    /// Fewer than 7 days away gives an empty dictionary.
    /// </summary>
    public override Dictionary<string, int> GetAbsenceBonus(int days) {
        if (days >= 30) {
            return new Dictionary<string, int> {
                {"money", 1000},
                {"booster", 10}
            };
        }

        if (days >= 14) {
            return new Dictionary<string, int> {
                {"money", 500},
                {"booster", 5}
            };
        }

        if (days >= 7) {
            return new Dictionary<string, int> {
                {"money", 300},
                {"booster", 3}
            };
        }

        return new Dictionary<string, int>();
    }

    /// <summary>
    /// The branches follow GetCumulativeBonus. Day 5 uses the last-dash text, and days up to 4 also
    /// show tomorrow's reward: day 4 shows 1 booster and 100 money for both today and day 5.
    /// </summary>
    public override string FormatCumulativeBonus(int days) {
        if (days % 100 == 0) {
            var items = GetCumulativeBonus(days);
            return string.Format(Localization.Get("CUMULATIVE_LOGIN_BONUS_100N"), days, FormatItems(items));
        }

        if (days % 10 == 0) {
            var items = GetCumulativeBonus(days);
            return string.Format(Localization.Get("CUMULATIVE_LOGIN_BONUS_10N"), days, FormatItems(items));
        }

        if (days == 5) {
            var items = GetCumulativeBonus(days);
            return string.Format(Localization.Get("LAST_START_DASH_LOGIN_BONUS"), days, FormatItems(items));
        }

        if (days <= 4) {
            var items = GetCumulativeBonus(days);
            var nextItems = GetCumulativeBonus(days + 1);
            return string.Format(Localization.Get("START_DASH_LOGIN_BONUS"), days, FormatItems(items), FormatItems(nextItems));
        }

        // Days with no cumulative text, such as 7, give an empty string.
        return string.Empty;
    }

    public override string FormatConsecutiveBonus(int days) {
        var items = GetConsecutiveBonus(days);
        var nextItems = GetConsecutiveBonus(days + 1);
        // The format gets the day, today's items and tomorrow's: day 6 passes 200 money now, and
        // 200 money plus a booster next.
        return string.Format(Localization.Get("CONSECUTIVE_LOGIN_BONUS"), days, FormatItems(items), FormatItems(nextItems));
    }

    public override string FormatAbsenceBonus(int days) {
        var items = GetAbsenceBonus(days);
        return string.Format(Localization.Get("ABSENCE_LOGIN_BONUS"), FormatItems(items));
    }

    private string FormatItems(Dictionary<string, int> items) {
        var separator = Localization.Get("LOGIN_BONUS_ITEM_SEPARATOR");
        // Items are joined with the localized separator plus a newline, so an empty dictionary
        // gives an empty string.
        return string.Join(separator + "\n", items.Select(item => FormatItem(item)).ToArray());
    }

    private string FormatItem(KeyValuePair<string, int> item) {
        if (item.Key == "money") {
            // N0 adds group separators and no decimals, so under an English culture 1000 becomes
            // "1,000 PP".
            return string.Format("{0:N0} PP", item.Value);
        }
        if (item.Key == "booster") {
            return string.Format("{0} x{1}", Localization.Get("LOGIN_BONUS_BOOSTER_NAME"), item.Value);
        }
        // Keys other than money and booster format as empty, but they still take a place in the
        // joined list.
        return string.Empty;
    }
}
