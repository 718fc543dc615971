/*
 * Holds one region's data as read from the map XML. ReadFromXml expects the reader on a country
 * element and first reads its attributes. It then searches for the position, pivot and flag
 * vectors and the neighbour list, in that order. Finally it reads on to the COUNTRY end tag, so
 * the caller resumes after this region. The army side is not read and starts neutral.
 */
using UnityEngine;
using System;
using System.Xml;


public class CountryInfos 
{
  public string m_sName;
  public int    m_nId;
  public int[]  m_nNeighbourgArray;
  public float  m_fRailWayTime;
  public float  m_fPlainPercent;
  public float  m_fCanyonPercent;
  public float  m_fRiverPercent;  
  public string m_sTexName;
  public Vector3 m_vPosition;
  public Vector3 m_vPivot;
  public Vector3 m_vFlagPos;
  public Vector2 m_vRailStation;
  public ARMY_SIDE m_ArmySide = ARMY_SIDE.AS_Neutral;
  public CountryInfos()
  {
  }
    
  public void ReadFromXml(ref XmlReader xr)
  { 
    m_sName = xr.GetAttribute("sName");
    m_sTexName = xr.GetAttribute("sTexName");
    // nId, fRailWayTime and nghCount are required, as int.Parse and float.Parse throw on a missing
    // attribute; the terrain percentages and rail station default to 0.
    m_nId = int.Parse(xr.GetAttribute("nId"));
    m_fRailWayTime = float.Parse(xr.GetAttribute("fRailWayTime"));
    m_fPlainPercent = Tools.GetXmlFloatAttribute(ref xr, "fPlainPercent", 0.0f);
    m_fCanyonPercent =Tools.GetXmlFloatAttribute(ref xr, "fCanyonPercent",0.0f);
    m_fRiverPercent = Tools.GetXmlFloatAttribute(ref xr, "fRiverPercent", 0.0f);
    m_vRailStation.x = Tools.GetXmlIntAttribute(ref xr,"RailStationX",0);
    m_vRailStation.y = Tools.GetXmlIntAttribute(ref xr, "RailStationY", 0);
    // The neighbour count sizes the array that is filled below.
    int nNghCount = int.Parse(xr.GetAttribute("nghCount"));
    if (Tools.FindStartElement("M_VPOSITION",ref xr))
    {
      m_vPosition = Tools.ReadVector3FromXml(ref xr);
    }
    if (Tools.FindStartElement("M_VPIVOT",ref xr))
    {
      m_vPivot = Tools.ReadVector3FromXml(ref xr);
    }
    if (Tools.FindStartElement("M_VFLAG",ref xr))
    {
      m_vFlagPos = Tools.ReadVector3FromXml(ref xr);
    }
    // Converted even when an element was not found, in which case the zero vector is converted.
    m_vPosition = Tools.ConvertToIPhoneResolution( m_vPosition);
    m_vPivot =  Tools.ConvertToIPhoneResolution(m_vPivot);
    m_vFlagPos = Tools.ConvertToIPhoneResolution(m_vFlagPos);
    if (Tools.FindStartElement("NEIGHBOURG_ARRAY",ref xr))
    { 
      // Without a NEIGHBOURG_ARRAY element the array stays null. If fewer NGH elements than
      // nghCount are found, the remaining entries stay 0.
      m_nNeighbourgArray = new int [nNghCount];
      for(int i=0;i<nNghCount;i++)
      {
        if (!Tools.FindStartElement("NGH",ref xr))
        {
          Debug.LogError("Error in XML File, can't find expected NGH");
          break;
        }
        m_nNeighbourgArray[i] = int.Parse(xr.GetAttribute("nId"));      
      }
    }
    while (xr.Read()) 
    {
      // The name test ignores case; without such an end tag, reading goes on to the end of the
      // input.
      if (xr.Name.ToUpper()=="COUNTRY" && xr.NodeType==XmlNodeType.EndElement)
      {
        return;
      }
    }
  }
  public void PrintDebug()
  { 
    Debug.Log("##################### Country : " + m_sName + " ####################");
    Debug.Log("### nId : " + m_nId + " fRailwayTime : " + m_fRailWayTime);
    Debug.Log("### nNeighbourgArray : " + m_nNeighbourgArray.Length);
    for(int i=0;i<m_nNeighbourgArray.Length;i++)
    {
      Debug.Log("### nNeighbourgArray "+ i +  " : " + m_nNeighbourgArray[i]);
    }
  }
}
