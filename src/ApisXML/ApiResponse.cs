/*
 * Maps an XML reply whose root element is "response" onto public fields through XmlSerializer. One
 * class carries every field any reply may hold, so any element that is absent leaves its field at
 * the type default (false, 0 or null). Nested designs become a list of Design records, and the
 * back_scan element becomes a single BackScanning object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace ApisXML
{
    [Serializable]
    [XmlRoot("response")]
    public class Response
    {

        [XmlElement("result")]
        public bool result;

        [XmlElement("msg")]
        public string message;

        /// <summary>
        /// The designs element is a wrapper around repeated design children, and each child is read
        /// into one Design.
        /// </summary>
        [XmlArray("designs")]
        [XmlArrayItem("design", typeof(Design))]
        public List<Design> design;

        /// <summary>
        /// This is an int here, while design_id, user_id and item_count further down are read as
        /// raw strings.
        /// </summary>
        [XmlElement("new_design_id")]
        public int new_design_id;

        [XmlElement("mail")]
        public string mail;

        [XmlElement("pdfurl")]
        public string pdfUrl;

        /// <summary>
        /// This stays null unless the reply contains a back_scan element.
        /// </summary>
        [XmlElement("back_scan")]
        public BackScanning back_scan;

        [XmlElement("url")]
        public string url;

        [XmlElement("user_id")]
        public string user_id;

        [XmlElement("design_id")]
        public string design_id;

        [XmlElement("item_count")]
        public string item_count;
    }

    [Serializable]
    public class Design
    {
        [XmlElement("design_id")]
        public int designId;
        [XmlElement("title")]
        public string title;
        [XmlElement("desc")]
        public string desc;
        [XmlElement("xml_path")]
        public string xml_path;
        [XmlElement("image_path")]
        public string image_path;
    }

    [Serializable]
    public class BackScanning
    {
        /// <summary>
        /// The backscan_image element is stored in a field named file.
        /// </summary>
        [XmlElement("backscan_image")]
        public string file;
        [XmlElement("height")]
        public float height;
        [XmlElement("width")]
        public float width;
        [XmlElement("height_inch")]
        public float height_inch;
        [XmlElement("width_inch")]
        public float width_inch;
        [XmlElement("format")]
        public string format;
        [XmlElement("rotation")]
        public float rotation;
    }
}
