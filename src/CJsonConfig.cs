/// <summary>
/// Serializable data holders for the game's tuning configuration. VMission_LoadConfig parses them
/// from config.json and stores the result in VDataManager.Config. JSON_Config nests the gap, range,
/// ratio and per-type control records. Its Version string is compared with
/// VDataManager.ServerConfigVersion to decide whether the local file must be downloaded again. Each
/// of the three gap types gets its own offset and size bounds, all in the same record shape.
/// </summary>
[System.Serializable]
public class JSON_Config
{
    public string Version;
    public float SuperJumpMuti;
    public float CameraFollow;
    public int Breaker;
    public float SlashTime;
    public float LevelOffset;

    public float CocaSpeed;
    public float RotationSensitivity;
    public float JumpHighDownForce;
    public float JumpForce;

    //以下为新增字段
    public JSON_GapInfo FirstGap;
    public JSON_RandomRange RandGapSize;
    public int SameGapSizeAddRandMax;
    public JSON_TypeRatio Ratio;
    public JSON_TypeControl Offset;
}

[System.Serializable]
public class JSON_GapInfo
{
    public int Pos;
    public int PreAngle;
}

[System.Serializable]
public class JSON_RandomRange
{
    public int Min;
    public int Max;
}

[System.Serializable]
public class JSON_TypeRatio
{
    public int Type_1U;
    public int Type_2C;
    public int Type_3R;
}

[System.Serializable]
public class JSON_TypeControl
{
    public JSON_TypeControlData Type_1U;
    public JSON_TypeControlData Type_2C;
    public JSON_TypeControlData Type_3R;
}

[System.Serializable]
public class JSON_TypeControlData
{
    public int OffsetMin;
    public int OffsetMax;
    public int SizeMin;
    public int SizeMax;
}
