/*
 * Records which side holds the country with a given id, serialized either as XML attributes or
 * through the key-based constructor and GetObjectData pair.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
/// <summary>
/// Only the first two values are numbered explicitly, and the rest follow as 2 to 5.
/// </summary>
public enum ARMY_SIDE{
	ARMY_SIDE_ENEMY = 0,
	ARMY_SIDE_PLAYER = 1,
	AS_North,
	AS_South,
	AS_Neutral,
	ARM_ATK,
}
[Serializable]
public class OccupiedCountry
{
    [XmlAttribute]
    public int nId;
	[XmlAttribute]
	public ARMY_SIDE nSide;	// 1 : Player 0 : Enemy

    public OccupiedCountry() {
    }

    #region GENERATED

    public OccupiedCountry(SerializationInfo info, StreamingContext ctxt) {
        nId = (int)info.GetValue("nId", typeof(int));
        nSide = (ARMY_SIDE)(int)info.GetValue("nSide", typeof(ARMY_SIDE));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
        info.AddValue("nId", nId);
        info.AddValue("nSide", nSide);
    }

    #endregion

}
