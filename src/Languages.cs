using System.Xml;
using UnityEngine;

public class Languages
{
    public enum MultiLanguages
    {
        US = 0,
        UK,
        SPAIN,
        DEUTSCH,
        ITALY,
        RUSSIA,
        FRENCH,
        COUNT,
    };

    /// <summary>
    /// Entries follow the MultiLanguages order, and each one is the tag name of that language's
    /// root element in the file.
    /// </summary>
    public string[] strLangList = { "LANG_US", "LANG_UK", "LANG_Spain", "LANG_Deutsch", "LANG_Italy", "LANG_Russia", "LANG_French" };

    // Declare XmlDocument as a data member
    private XmlDocument m_pGameLanguages;

	/// <summary>
	/// Must run before LoadSettings or GetString, which use the document created here.
	/// </summary>
	public void OnInit () {
        // This section will parse XML file one time only
        m_pGameLanguages = new XmlDocument();
        // A null resolver stops the parser from fetching external entities or DTDs.
        m_pGameLanguages.XmlResolver = null;
    }

    public void LoadSettings(string strSettingPath) {
        // The path is relative to a Resources folder and has no file extension.
        TextAsset textAsset = Resources.Load<TextAsset>(strSettingPath);
        m_pGameLanguages.LoadXml(textAsset.text);
    }
	
    public string GetString(MultiLanguages lang, string key)
    {
        // Start to read XML file (Languages.xml)
        XmlNode pLangRootNode; // This is root element

        pLangRootNode = m_pGameLanguages.GetElementsByTagName(strLangList[(int)lang])[0];

        // key is an XPath relative to the language element.
        string strResult = pLangRootNode.SelectSingleNode(key).InnerText;
        return strResult;
    }
}
