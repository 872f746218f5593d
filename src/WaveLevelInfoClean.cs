using System.Collections.Generic;

/// <summary>
/// The WaveLevelInfo rows of one gun gathered into per-grade lists.
/// </summary>
public class WaveLevelInfoClean
{
    public int weaponId;
    public List<float> dmgClean = new List<float>();
    public List<int> loaderSizeClean = new List<int>();
    public List<float> atkRateClean = new List<float>();
    public List<int> upgradeGoldClean = new List<int>();
    public List<int> powerClean = new List<int>();
}
