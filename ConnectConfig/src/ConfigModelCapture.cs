/*
 * Describes the capture interfaces a configuration can hold and how each is written to and read
 * back from the XML config. RegisterCapture hands one instance of each concrete class to a
 * caller-supplied delegate. On writing, the base Capture emits class, name and enable attributes,
 * then a CaptureConfig element whose Properties child carries the subclass attributes; on reading,
 * it walks the same nesting. Each subclass supplies WriteXmlCapProps and OnReadXmlCapProp so that
 * its own attributes round-trip. LoadXml reads the attributes, asks the ConfigModel to create the
 * matching instance, then lets that instance read the rest of its element, with readEnd flags
 * telling each caller whether an end tag is still unread.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Linq;
using System.Windows.Forms;

namespace ConnectConfig {
	public class ConfigModelCapture {

		public delegate void RegCapDel(Capture cap);

		/// <summary>
		/// Calls the delegate once per concrete class, in the order legacy MongoDB, MongoDB3, Sim,
		/// each instance built with an empty name.
		/// </summary>
		public static void RegisterCapture(RegCapDel Register) {

			Register(new MongoDBCapture(""));
			Register(new MongoDB3Capture(""));
			Register(new SimCapture(""));


		}


		/* CONFIG MODEL CAPTURE BASE CLASS
		 * 
		 * The base capture class represents a basic capture interface
		 *
		 */
		public class Capture : ConfigModelProviders.CnctComponent {

			public Capture(string itemName) :base(itemName) {
				// Matches the DefaultValue(true) on Enable, so a new capture starts enabled.
				Enable = true;
			}

			#region CAPTURE PROPERTIES

			[Category("Capture")]
			[PropertyOrder(1)]
			[Description("Name of the capture interface, used to reference it. Must be unique.")]
			public string Name {
				get {
					return ItemName;
				}
				// Setting Name does not assign ItemName here; it goes through
				// m_configModel.RenameCapture, so when no model is attached, the assignment has no
				// effect.
				set {
					if (m_configModel != null) {
						m_configModel.RenameCapture(this, value);
					}
				}
			}

			[Category("Capture")]
			[PropertyOrder(2)]
			[DefaultValue(true)]
			[Description("A capture interface may be disabled temporarily without being removed from the configuration by setting Enable to 'False'")]
			public bool Enable { get; set; }

			#endregion

			#region XML FILE HANDLING

			/* Write the CaptureConfig section of the XML config */
			public override void WriteXml(XmlWriter writer) {
				//Capture attributes
				writer.WriteAttributeString("class", GetClass());
				writer.WriteAttributeString("name", ItemName);
				writer.WriteAttributeString("enable", XmlHelpers.BoolToStr(Enable));

				//CaptureConfig section
				writer.WriteStartElement("CaptureConfig");
				
				//Properties
				writer.WriteStartElement("Properties");
				// This runs while the Properties element is open and has no content yet, so
				// overrides may write attributes only.
				WriteXmlCapProps(writer);
				writer.WriteEndElement();

				// Closes CaptureConfig only; the capture's own element was opened by the caller
				// and is left for it to close.
				writer.WriteEndElement();
			}

			public override void ReadXml(XmlReader reader, ref bool readEnd) {

				// An empty element has no end tag to find, so readEnd is left as the caller set
				// it.
				if (reader.IsEmptyElement) {
					//Empty element - nothing to do
					return;
				}
				// The element name is remembered so the loop stops at this element's matching end
				// tag.
				string name = reader.Name;
				while (reader.Read()) {

					//Check for end of section
					if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name) {
						// The end tag has now been consumed, so the caller is told not to skip to
						// it again.
						readEnd = false;
						break;
					}

					// Only CaptureConfig is handled; other child elements are not skipped as a
					// unit, and the loop simply reads past their nodes.
					if (XmlNodeType.Element == reader.NodeType && reader.Name == "CaptureConfig") {
						// readEnd2 starts true only for a non-empty element; the inner reader
						// clears it once it has consumed the end tag, and the SkipToEndElement below
						// runs only in the cases it was not consumed.
						bool readEnd2 = !reader.IsEmptyElement;
						if (!reader.IsEmptyElement) {
							ReadXmlCaptureConfig(reader, ref readEnd2);
						}
						if (readEnd2) {
							XmlHelpers.SkipToEndElement(reader);
						}
					}

				}
			}

			protected delegate void ReadCapDelegate(XmlReader reader, ref bool readEnd);
			/// <summary>
			/// Same pattern one level down: each child element is either handled or skipped to its
			/// end, and reaching CaptureConfig's own end tag clears readEnd.
			/// </summary>
			private void ReadXmlCaptureConfig(XmlReader reader, ref bool readEnd) {
				string name = reader.Name;
				while (reader.Read()) {
					//Check for end of section
					if (XmlNodeType.EndElement == reader.NodeType && reader.Name == name) {
						readEnd = false;
						break;
					}

					if (XmlNodeType.Element == reader.NodeType) {
						bool readEnd2 = !reader.IsEmptyElement;
						string element2ndLevelName = reader.Name;
						if (element2ndLevelName == "Properties") {
							// The base ReadXmlCapProps never changes readEnd2, so a non-empty
							// Properties element is then skipped up to its end tag.
							ReadXmlCapProps(reader, ref readEnd2);

						}
						// Any other non-empty child element is skipped whole, and an empty one
						// needs no skip.
						if (readEnd2) {
							XmlHelpers.SkipToEndElement(reader);
						}
					}

				}
			}

			/// <summary>
			/// Example: class="MongoDB3" name="db1" with no enable attribute creates an enabled
			/// MongoDB3 capture named db1. If class or name is missing, it returns null without
			/// reading the element and leaves provReadEnd unchanged.
			/// </summary>
			public static Capture LoadXml(XmlReader reader, ConfigModel configModel, ref bool provReadEnd) {

				//Capture attributes
				Capture cap = null;
				string capClass = reader.GetAttribute("class");
				string name = reader.GetAttribute("name");
				string enable = reader.GetAttribute("enable");
				// A missing enable attribute counts as enabled; a present one is converted by
				// StrToBool.
				bool isEnabled = (enable == null) || XmlHelpers.StrToBool(enable);

				if (capClass != null && name != null) {
					cap = configModel.CreateCapture(capClass, name, isEnabled);
					// A class name the model cannot create aborts loading with an exception naming
					// both class and name.
					if (cap == null)
						throw (new Exception("Unable to create capture class [" + capClass + "], name [" + name + "]"));
					cap.ReadXml(reader, ref provReadEnd);
				}
				return cap;
			}

			/// <summary>
			/// Hook for subclasses to write their settings as attributes of the Properties element;
			/// the base writes nothing.
			/// </summary>
			protected virtual void WriteXmlCapProps(XmlWriter writer) {

			}

			/// <summary>
			/// Called once per attribute name/value pair read from Properties; unknown names are
			/// meant to be ignored by overrides.
			/// </summary>
			protected virtual void OnReadXmlCapProp(string name, string value) {

			}

			protected virtual void ReadXmlCapProps(XmlReader reader, ref bool readEnd) {
				// Hands the Properties element's attributes to OnReadXmlCapProp; readEnd is not
				// touched here.
				XmlHelpers.ReadAttributes(reader, OnReadXmlCapProp);
			}

			#endregion

		}

		/* CONFIG MODEL SIM CAPTURE CLASS
		 * 
		 * The sim capture is the capture interface to use when there is no "real" capture interface
		 * in use. This is useful for testing because internal gateway activity can be logged.
		 *
		 */
		[TypeConverter(typeof(PropertySorter))]
		public class SimCapture : Capture {

			public override string GetTreeDescription() {
				// The text uses RTF control words, \i for italic and \b for bold, inside braces.
				return ("This is a {\\i Simulator Capture interface} (class {\\b Simulator})");
			}

			public SimCapture(string capName) :base(capName) {

				XmlHelpers.InitDefaultProperties<SimCapture>(this);
			}

			public override string GetClass() {
				// This string is what WriteXml stores in the class attribute and what LoadXml
				// passes to CreateCapture.
				return "Sim";
			}
			public override string GetDescription() {
				return "Simulator Capture (stdout)";
			}

			/// <summary>
			/// Sim has no settings of its own, so its Properties element is written with no
			/// attributes, and any attributes read are ignored.
			/// </summary>
			protected override void WriteXmlCapProps(XmlWriter writer) {
			}

			protected override void OnReadXmlCapProp(string name, string value) {
			}

		}

		/* CONFIG MODEL MONGODB CAPTURE CLASS
		 * 
		 * The MongoDB Capture class represents the legacy MongoDB capture interface, which interfaces
		 * to a MongoDB database.
		 *
		 */
		[TypeConverter(typeof(PropertySorter))]
		public class MongoDBCapture : Capture {

			public override string GetTreeDescription() {
				return ("This is a {\\i MongoDB Capture interface} (class {\\b MongoDB}), which interfaces to MongoDB. This Capture Connector was built against the end-of-life MongoDB Legacy C++ Driver and is no-longer available. Please migrate to the MongoDB3 Capture Connector.");
			}
			/// <summary>
			/// Marks this legacy class as not addable, while it stays registered above.
			/// </summary>
			public override bool CanBeAdded() {
				return (false);
			}
			public MongoDBCapture(string capName) : base(capName) {

				XmlHelpers.InitDefaultProperties<MongoDBCapture>(this);
			}
			public override string GetClass() {
				return "MongoDB";
			}
			public override string GetDescription() {
				return "MongoDB Capture (legacy)";
			}

			#region CAPTURE PROPERTIES

			[Category("Capture")]
			[PropertyOrder(20)]
			[DefaultValue("mongodb://localhost")]
			[Description("MongoDB Connection String\r\ne.g.mongodb://server - for a single server\r\n      mongodb://server1:port,server2:port/?replicaSet=name - for a replica set")]
			public string ConnectionString { get; set; }

			[Category("Capture")]
			[PropertyOrder(30)]
			[DefaultValue(false)]
			[Description("Use SSL for connections to MongoDB servers. This setting must be the same for all configured MongoDB Capture Connectors.")]
			public bool UseSSL { get; set; }

			[Category("Capture")]
			[PropertyOrder(40)]
			[DefaultValue("")]
			[Description("When using SSL, specify the Certificate Authority file to use. If omitted, certificate validation will be disabled for SSL connections (allowing invalid certificates). This setting must be the same for all configured MongoDB Capture Connectors.")]
			public string SSLCAFile { get; set; }

			[Category("Capture")]
			[PropertyOrder(50)]
			[DefaultValue("connect")]
			[Description("MongoDB Database Instance")]
			public string Instance { get; set; }

			#endregion

			#region XML FILE HANDLING

			/// <summary>
			/// All four settings are written every time, in this order.
			/// </summary>
			protected override void WriteXmlCapProps(XmlWriter writer) {
				writer.WriteAttributeString("connectionString", ConnectionString);
				writer.WriteAttributeString("instance", Instance);
				writer.WriteAttributeString("useSSL", XmlHelpers.BoolToStr(UseSSL));
				writer.WriteAttributeString("sslCAFile", SSLCAFile);
			}

			/// <summary>
			/// These names are used only when reading; WriteXmlCapProps uses its own literals, so
			/// renaming an attribute means changing both places.
			/// </summary>
			const string s_attr_ConnectionString = "connectionString";
			const string s_attr_Instance = "instance";
			const string s_attr_UseSSL = "useSSL";
			const string s_attr_SSLCAFile = "sslCAFile";

			/// <summary>
			/// Names that match none of the constants are ignored; useSSL goes through StrToBool,
			/// and the others are stored as given.
			/// </summary>
			protected override void OnReadXmlCapProp(string name, string value) {
				if (name == s_attr_ConnectionString) {
					ConnectionString = value;
				} else if (name == s_attr_Instance) {
					Instance = value;
				} else if (name == s_attr_UseSSL) {
					UseSSL = XmlHelpers.StrToBool(value);
				} else if (name == s_attr_SSLCAFile) {
					SSLCAFile = value;
				}
			}

			#endregion
		}

		[TypeConverter(typeof(PropertySorter))]
		public class MongoDB3Capture : Capture {
			public override string GetTreeDescription() {
				return ("This is a {\\i MongoDB3 Capture interface} (class {\\b MongoDB3}), which interfaces to MongoDB. It replaces the legacy {\\i MongoDB} Capture interface.");
			}

		
			public MongoDB3Capture(string capName) : base(capName) {

				XmlHelpers.InitDefaultProperties<MongoDB3Capture>(this);
			}
			public override string GetClass() {
				return "MongoDB3";
			}
			public override string GetDescription() {
				return "MongoDB3 Capture";
			}

			#region CAPTURE PROPERTIES

	

			[Category("Capture")]
			[PropertyOrder(20)]
			[DefaultValue("mongodb://localhost/")]
			[Description("MongoDB Connection String")]
			public string ConnectionString { get; set; }


			[Category("Capture")]
			[PropertyOrder(50)]
			[DefaultValue("connect")]
			[Description("MongoDB Database name")]
			public string Database { get; set; }

			[Category("Capture")]
			[PropertyOrder(60)]
			[DefaultValue("")]
			[Description("The path to the .pem file that contains the root certificate chain from the Certificate Authority")]
			[Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
			public string SSLCAFile { get; set; }

			[Category("Capture")]
			[PropertyOrder(70)]
			[DefaultValue("")]
			[Description("The path to the .pem file containing a public key certificate and its associated private key for mutual (client) authentication")]
			[Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
			public string SSLClientKeyFile { get; set; }

			[Category("Capture")]
			[PropertyOrder(80)]
			[DefaultValue(false)]
			[Description("Enable bulk-writing to MongoDB (for high performance)")]
			public bool BulkWriteEnable { get; set; }

			[Category("Capture")]
			[PropertyOrder(90)]
			[DefaultValue(8)]
			[Description("Batch size used for bulk-writing (see BulkWriteEnable)")]
			public int BulkWriteSize { get; set; }

			[Category("Capture")]
			[PropertyOrder(100)]
			[DefaultValue("")]
			[Advanced]
			[Description("The name of (and optional path to) a text file containing additional indexes to be created when writing to a collection, in JSON format like {\"key\":{\"type\":1},\"name\":\"test1\"}, {\"key\":{\"captz\":1},\"name\":\"test2\"}")]
			[Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
			public string CustomIndexFile { get; set; }

			[Category("Capture")]
			[PropertyOrder(110)]
			[DefaultValue(false)]
			[Advanced]
			[Description("Enable Microsoft CosmosDB compatibility. Restricted characters in collection names are replaced, and a different separator is used between provider name and group name.")]
			public bool Cosmos { get; set; }

			#endregion
			#region XML FILE HANDLING

			/// <summary>
			/// Connection, database and both SSL paths are always written. The optional settings
			/// are written only when set, so a config without them keeps its older form.
			/// </summary>
			protected override void WriteXmlCapProps(XmlWriter writer) {
				writer.WriteAttributeString("connectionString", ConnectionString);
				writer.WriteAttributeString("database", Database);
				writer.WriteAttributeString("sslCAFile", SSLCAFile);
				writer.WriteAttributeString("sslClientKeyFile", SSLClientKeyFile);
				// When bulk writing is off, neither attribute is written, so a BulkWriteSize set
				// while it is disabled is not saved.
				if (BulkWriteEnable) {
					writer.WriteAttributeString("bulkwriteEnable", XmlHelpers.BoolToStr(BulkWriteEnable));
					writer.WriteAttributeString("bulkwriteSize", BulkWriteSize.ToString());
				}
				// An empty CustomIndexFile, its default, writes no attribute.
				if( CustomIndexFile.Length > 0) {
					writer.WriteAttributeString("customIndexFile", CustomIndexFile);
				}
				// Only a true Cosmos value is written; its absence means false on reading.
				if (Cosmos) {
					writer.WriteAttributeString("cosmos", XmlHelpers.BoolToStr(Cosmos));
				}
			}

			const string s_attr_ConnectionString = "connectionString";
			/// <summary>
			/// Never written by this class, but kept for reading so that the legacy attribute name
			/// still loads.
			/// </summary>
			const string s_attr_Instance = "instance";
			const string s_attr_Database = "database";
			const string s_attr_SSLCAFile = "sslCAFile";
			const string s_attr_SSLClientKeyFile = "sslClientKeyFile";
			const string s_attr_BulkwriteEnable = "bulkwriteEnable";
			const string s_attr_BulkwriteSize = "bulkwriteSize";
			const string s_attr_CustomIndexFile = "customIndexFile";
			const string s_attr_Cosmos = "cosmos";



			protected override void OnReadXmlCapProp(string name, string value) {
				if (name == s_attr_ConnectionString) {
					ConnectionString = value;
				} else if (name == s_attr_Instance) {
					Database = value;
				} else if (name == s_attr_Database) {
					Database = value;
				} else if (name == s_attr_SSLCAFile) {
					SSLCAFile = value;
				} else if (name == s_attr_SSLClientKeyFile) {
					SSLClientKeyFile = value;
				} else if (name == s_attr_BulkwriteEnable) {
					BulkWriteEnable = XmlHelpers.StrToBool(value);
				} else if (name == s_attr_BulkwriteSize) {
					// Example: "16" gives 16. Text that is not a number throws FormatException,
					// and a value outside the int range throws OverflowException, either of which
					// stops loading.
					BulkWriteSize = Int32.Parse(value);
				} else if (name == s_attr_CustomIndexFile) {
					CustomIndexFile = value;
				} else if (name == s_attr_Cosmos) {
					// cosmos is converted by StrToBool, like bulkwriteEnable; any other attribute
					// name falls through and is ignored.
					Cosmos = XmlHelpers.StrToBool(value);
				}

			}

			#endregion
		}



	}
}
