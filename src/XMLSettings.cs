/*
 * Stores typed settings in an XML file whose root is a settings element in a fixed namespace. Each
 * value is an element named after its type, reached by a dot-separated key through nested elements
 * matched by their id attribute. The constructor loads the file, or creates and saves an empty
 * one, and records whether the root matched; reads, writes and saves check that flag first. Typed
 * setters go through setData and typed getters through getData, and both build the same XPath from
 * the key. Changes stay in memory until save is called.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using System.Xml;

namespace SolvaTro
{
	class XMLSettings
	{
		string file;
		/// <summary>
		/// False when loading threw or the root was not the expected element; then save does
		/// nothing, setters return false and getters return their defaults.
		/// </summary>
		bool xmlisvalid;
		XmlDocument doc;
		XmlNamespaceManager ns;
		public XMLSettings(string file)
		{
			// Relative file paths resolve against the application folder, so the current directory
			// is set here and again before each save.
			Directory.SetCurrentDirectory(Application.StartupPath);
			this.file = file;
			doc = new XmlDocument();
			doc.XmlResolver = null;
			if(File.Exists(file))
			{
				try{
				doc.Load(file);
				// Both name and namespace must match; a settings root without this namespace
				// counts as invalid.
				if(doc.DocumentElement.LocalName == "settings"
				&& doc.DocumentElement.NamespaceURI == "http://config.example/xml/settings")
				{
					xmlisvalid = true;
				} else {
					xmlisvalid = false;
				}
				}catch(SystemException){
					xmlisvalid = false;
				}
			} else {
				doc.LoadXml(
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+"<settings xmlns=\"http://config.example/xml/settings\"/>");
				xmlisvalid = true;
				save();
			}
			// Elements sit in a default namespace, so XPath needs the s prefix bound to it;
			// unprefixed names would match nothing.
			ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("s","http://config.example/xml/settings");
		}
		public bool isValid
		{
			get{
				return xmlisvalid;
			}
		}
		/// <summary>
		/// Replaces the file with an empty settings document and marks it valid; returns false if
		/// deleting or saving throws.
		/// </summary>
		public bool DestroyAndInitialize()
		{
			try{
				File.Delete(file);
				doc = new XmlDocument();
				doc.LoadXml(
				 "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+"<settings xmlns=\"http://config.example/xml/settings\"/>"
				);
				xmlisvalid = true;
				save();
				return true;
			}catch(SystemException){
				return false;
			}
		}
		public void save()
		{
			if(!isValid){ return; }
			Directory.SetCurrentDirectory(Application.StartupPath);
			doc.Save(file);
		}
		bool setData(string type, string key, string value)
		{
			if(!isValid){ return false; }
			// Only these element names are written, and they match the names the typed getters
			// check for.
			if(!new Regex("^(?:bool|datetime|double|float|u?int|u?long|string)$").IsMatch(type))
			{
				return false;
			}
			// Keys are one or more segments of letters, digits, underscore or hyphen joined by
			// dots; any other key, including an empty one, is rejected.
			if(new Regex(@"^[0-9A-Za-z_\-]+(?:\.[0-9A-Za-z_\-]+)*$").IsMatch(key))
			{
				
				string[] s = key.Split('.');
				string q = "/s:settings";
				for(int i=0;i<s.Length;i++)
				{
					// For key "a.b" the query becomes /s:settings/s:*[@id='a']/s:*[@id='b'], so
					// any element name matches at each level.
					q += "/s:*[@id='" + s[i] + "']";
				}
				XmlNodeList nl = doc.SelectNodes(q,ns);
				if(nl.Count > 0) {
					// If the last match has another type, its value is not overwritten and false
					// is returned.
					if(nl.Item(nl.Count -1).LocalName == type)
					{
						nl.Item(nl.Count -1).InnerText = value;
						return true;
					}
				} else {
					// Walks down from the root, reusing the last existing element for each segment
					// and creating group elements for missing ones, then appends the typed leaf;
					// setting "a.b.c" with only a present adds group b under a and c under b.
					XmlNode n = doc.DocumentElement;
					for(int i=0;i<s.Length;i++)
					{
						XmlNodeList nlf = n.SelectNodes("s:*[@id='"+ s[i] +"']", ns);
						if(nlf.Count > 0)
						{
							n = nlf.Item(nlf.Count -1);
							if((i + 1 == s.Length) && (n.LocalName == type))
							{
								n.InnerText = value;
								return true;
							}
						}else{
							if((i+1) == s.Length)
							{
								XmlElement el = doc.CreateElement(type,"http://config.example/xml/settings");
								el.SetAttribute("id",s[i]);
								el.InnerText = value;
								n.AppendChild(el);
								return true;
							}else{
								XmlElement el = doc.CreateElement("group",
									"http://config.example/xml/settings");
								el.SetAttribute("id",s[i]);
								n.AppendChild(el);
								n = el;
							}
						}
					}
				}
			}
			return false;
		}
		public bool setBoolData(string key, bool value)
		{
			return setData("bool",key,(value ? "true" : "false"));
		}
		public bool setDateTimeData(string key, DateTime value)
		{
			return setData("datetime",key,value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
		}
		public bool setDoubleData(string key, double value)
		{
			// Numbers are written with the current culture and read back with TryParse under the
			// same culture.
			return setData("double",key,value.ToString());
		}
		public bool setFloatData(string key, float value)
		{
			return setData("float",key,value.ToString());
		}
		public bool setIntData(string key, int value)
		{
			return setData("int",key,value.ToString());
		}
		public bool setLongData(string key, long value)
		{
			return setData("long",key,value.ToString());
		}
		public bool setStringData(string key, string value)
		{
			return setData("string",key,value);
		}
		public bool setUIntData(string key, uint value)
		{
			return setData("uint",key,value.ToString());
		}
		public bool setULongData(string key, ulong value)
		{
			return setData("ulong",key,value.ToString());
		}
		XmlNode getData(string key)
		{
			if(!isValid){ return null; }
			if(new Regex(@"^[0-9A-Za-z_\-]+(?:\.[0-9A-Za-z_\-]+)*$").IsMatch(key))
			{
				string[] s = key.Split('.');
				string q = "/s:settings";
				for(int i=0;i<s.Length;i++)
				{
					q += "/s:*[@id='" + s[i] + "']";
				}
				XmlNodeList nl = doc.SelectNodes(q,ns);
				if(nl.Count > 0) {
					// With several matches the last one in document order wins, as in setData.
					return nl.Item(nl.Count -1);
				}
			}
			return null;
		}
		public bool hasData(string key)
		{
			return (getData(key)!=null);
		}
		public bool getBoolData(string key, bool defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				if(n.LocalName == "bool"
				&& (n.InnerText == "true" || n.InnerText == "1"))
				{
					return true;
				}
				// A present element that is not a bool, or holds other text, reads as false rather
				// than as the default.
				return false;
			}
			return defaultValue;
		}
		public DateTime getDateTimeData(string key, DateTime defaultValue)
		{
			XmlNode n = getData(key);
			DateTime returnv = defaultValue;
			if(n!=null)
			{
				if(n.LocalName == "datetime")
				{
					try{
						// Text that does not fit this pattern exactly leaves the default in place.
						returnv = DateTime.ParseExact(n.InnerText,"yyyy-MM-ddTHH:mm:ss",
							CultureInfo.InvariantCulture);
					}catch(SystemException){}
				}
			}
			return returnv;
		}
		public double getDoubleData(string key, double defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				double v;
				if(n.LocalName == "double"
				&& double.TryParse(n.InnerText,out v))
				{
					return v;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public float getFloatData(string key, float defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				float v;
				if(n.LocalName == "float"
				&& float.TryParse(n.InnerText,out v))
				{
					return v;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public int getIntData(string key, int defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				int v;
				if(n.LocalName == "int"
				&& int.TryParse(n.InnerText,out v))
				{
					return v;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public long getLongData(string key, long defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				long v;
				if(n.LocalName == "long"
				&& long.TryParse(n.InnerText,out v))
				{
					return v;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public string getStringData(string key, string defaultValue)
		{
				XmlNode n = getData(key);
			if(n!=null)
			{
				if(n.LocalName == "string")
				{
					return n.InnerText;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public uint getUIntData(string key, uint defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				uint v;
				if(n.LocalName == "uint"
				&& uint.TryParse(n.InnerText,out v))
				{
					return v;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public ulong getULongData(string key, ulong defaultValue)
		{
			XmlNode n = getData(key);
			if(n!=null)
			{
				ulong v;
				if(n.LocalName == "ulong"
				&& ulong.TryParse(n.InnerText,out v))
				{
					return v;
				}
				return defaultValue;
			}
			return defaultValue;
		}
		public bool clearData(string key)
		{
			bool returnvalue = false;
			if(isValid && new Regex(@"^[0-9A-Za-z_\-]+(?:\.[0-9A-Za-z_\-]+)*$").IsMatch(key))
			{
				string[] s = key.Split('.');
				// Works from the full key back toward its first segment, so a leaf is removed
				// before its parent groups are tested for emptiness; for "a.b" it first removes b,
				// then a if a has nothing left.
				for(int c=s.Length-1;c>=0;c--)
				{
					string q = "/s:settings";
					for(int i=0;i<=c;i++)
					{
						q += "/s:*[@id='" + s[i] + "']";
					}
					XmlNodeList nl = doc.SelectNodes(q,ns);
					//nlにある各nについて
					for(int i=0;i<nl.Count;i++)
					{
						XmlNode n = nl.Item(i);
						//直接子を持たないか、子がdatetimeやstringなどのデータ要素であれば消す
						if((c==s.Length-1 || n.LocalName=="group")
						&& (n.ChildNodes.Count==0
						|| (n.ChildNodes.Count==1 && n.FirstChild.NodeType == XmlNodeType.Text)))
						{
							n.ParentNode.RemoveChild(n);
							returnvalue = true;
						}
					}
				}
			}
			return returnvalue;
		}
	}
}
