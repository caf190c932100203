/// <summary>
/// Shared game vocabulary: build regions, collectible pickups, currency kinds, custom jersey
/// colours, defender difficulty levels and match formats.
/// </summary>
public enum BuildRegion {
    Global,
    Brazil,
    China
}

public enum CollectibleType {
    NONE,
    TARGET_BOARD,
    STUDS,
    DRINK_BOTTLE,
    TIMER_5,
    TIMER_10,
    MULTIPLIER_2X,
    MULTIPLIER_3X,
    GIFTBOX,
    SCORE_100,
    SCORE_500,
    SCORE_1000,
    ENERGY,
    GAME_CURRENCY,
    CASH_CURRENCY,
    BOOSTER_FIRE,
    BOOSTER_ICE,
    BOOSTER_MULTI,
    PRIZE_CARD
}

public enum CurrencyType {
    None,
    SoftCurrency,
    HardCurrency,
    Ads,
    Energy,
    RealCurrency
}

public enum CustomJerseyColor {
    BLACK,
    WHITE,
    YELLOW,
    RED,
    GREEN,
    BLUE,
    PURPLE,
    RAINBOW
}

public enum DefenderDifficulty {
    NONE,
    EASY,
    MEDIUM,
    EXPERT,
    DIFFICULT
}

public enum GameType {
    OneVsOne,
    OneVsThree,
    TwoRounds,
    ThreeRounds,
    WithFriends,
    Career
}

/// <summary>
/// Pairs the count of all balls with the count earned so far; nothing here keeps the earned count
/// within the total.
/// </summary>
public struct GameProgress {
    public int numTotalBalls;
    public int numEarnedBalls;
}
