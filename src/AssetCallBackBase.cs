/*
 * Holds a readiness flag and an asset name as plain settable properties, with no logic of its own.
 */
using UnityEngine;

public class AssetCallBackBase
{
    // データが準備できたか？
    private bool m_isReady;
    public bool isReady
    {
        get { return m_isReady; }
        set { m_isReady = value; }
    }
    private string m_assetName;
    // 対象名
    public string assetName
    {
        get { return m_assetName; }
        set { m_assetName = value; }
    }
}
