/*
 * Stores placed pillars as binary-serializable records: the nested PillarItems holds an ID, a name
 * and three float triples for position, rotation and scale. It writes and reads each field itself
 * through ISerializable, using one fixed string key per field. The key strings in GetObjectData
 * must match, one for one, the keys read back in the deserialization constructor. Renaming a key
 * on only one side breaks loading of data written by the other. The outer class adds nothing to
 * SerializationInfo, so it stores no values of its own.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

[Serializable()]
public class PillarSaveStructure : ISerializable
{
    [Serializable()]
    public class PillarItems : ISerializable
    {
        public string ID;
        public string Name;

        public float posx;
        public float posy;
        public float posz;

        public float rotx;
        public float roty;
        public float rotz;

        public float scax;
        public float scay;
        public float scaz;


        /// <summary>
        /// Starts with empty strings and every component at zero, so scale is (0,0,0) rather than
        /// (1,1,1) until a caller sets it.
        /// </summary>
        public PillarItems()
        {
            this.ID = string.Empty;
            this.Name = string.Empty;

            this.posx = 0;
            this.posy = 0;
            this.posz = 0;

            this.rotx = 0;
            this.roty = 0;
            this.rotz = 0;

            this.scax = 0;
            this.scay = 0;
            this.scaz = 0;

        }
        /// <summary>
        /// The formatter calls this to rebuild an item, casting each stored value back to its field
        /// type; GetValue throws a SerializationException when a key is absent, so data saved
        /// without any one of these eleven keys cannot be loaded.
        /// </summary>
        public PillarItems(SerializationInfo info, StreamingContext ctxt)
        {
            //Get the values from info and assign them to the appropriate properties
            ID = (string)info.GetValue("ID", typeof(string));
            Name = (string)info.GetValue("Name", typeof(string));

            posx = (float)info.GetValue("posx", typeof(float));
            posy = (float)info.GetValue("posy", typeof(float));
            posz = (float)info.GetValue("posz", typeof(float));

            rotx = (float)info.GetValue("rotx", typeof(float));
            roty = (float)info.GetValue("roty", typeof(float));
            rotz = (float)info.GetValue("rotz", typeof(float));

            scax = (float)info.GetValue("scax", typeof(float));
            scay = (float)info.GetValue("scay", typeof(float));
            scaz = (float)info.GetValue("scaz", typeof(float));
        }
        //Serialization function.
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("ID", this.ID);
            info.AddValue("Name", this.Name);

            info.AddValue("posx", this.posx);
            info.AddValue("posy", this.posy);
            info.AddValue("posz", this.posz);

            info.AddValue("rotx", this.rotx);
            info.AddValue("roty", this.roty);
            info.AddValue("rotz", this.rotz);


            info.AddValue("scax", this.scax);
            info.AddValue("scay", this.scay);
            info.AddValue("scaz", this.scaz);

        }
    } 

    /// <summary>
    /// Writes no entries, so serializing the outer object records no data of its own.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
    }
}
