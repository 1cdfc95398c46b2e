/*
 * Defines the transformer components of a connection configuration and how each is saved to and
 * loaded from XML. RegisterTransformer hands one instance of each concrete kind to a
 * caller-supplied delegate. On save, WriteXml puts class, name and enable attributes on the
 * caller's open element and nests TransformerConfig and Properties, whose attributes each subclass
 * writes through WriteXmlTransProps. On load, LoadXml reads those three attributes, asks the
 * ConfigModel to create the matching transformer, then ReadXml walks down to Properties and feeds
 * its attributes to the subclass's OnReadXmlTransProp. The readEnd flags passed by reference tell
 * each caller whether an element's end tag is still unread.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace ConnectConfig
{
    public class ConfigModelTransformer
    {
        /// <summary>
        /// Passes one instance of each of the six concrete transformer classes, each built with an
        /// empty item name, to Register. PythonTransformerBase is not among them, so it is only
        /// reached through its three versioned subclasses.
        /// </summary>
        public static void RegisterTransformer(RegTransDel Register)
        {
            Register(new SimTransformer(""));
            Register(new SimInStreamTransformer(""));
            Register(new PythonTransformer311(""));
            Register(new PythonTransformer312(""));
            Register(new PythonTransformer313(""));
            Register(new SchemaValidatorTransformer(""));
        }

        /// <summary>
        /// Base for every transformer: holds the enable flag, writes the shared XML frame and reads
        /// it back, and leaves per-class properties to the virtual hooks at the end of the class.
        /// </summary>
        public class Transformer : ConfigModelProviders.CnctComponent
        {
            public Transformer(string itemName) : base(itemName)
            {
                // Matches the DefaultValue(true) on Enable, so a new transformer starts enabled.
                Enable = true;
            }

            [System.ComponentModel.Category("Transformation")]
            [PropertyOrder(1)]
            [System.ComponentModel.Description("Name of the transformation interface, used to reference it. Must be unique.")]
            public string Name
            {
                get { return ItemName; }
                // Renaming is delegated to the config model, which gets this object and the new
                // name; when no model is attached the assignment has no effect and ItemName keeps
                // its old value.
                set { if (m_configModel != null) m_configModel.RenameTransformer(this, value); }
            }

            [System.ComponentModel.Category("Transformation")]
            [PropertyOrder(2)]
            [System.ComponentModel.DefaultValue(true)]
            [System.ComponentModel.Description("A transformation interface may be disabled temporarily without being removed from the configuration by setting Enable to 'False'")]
            public bool Enable { get; set; }

            /// <summary>
            /// Expects the caller to have opened the transformer's element already. The three
            /// attributes must come before WriteStartElement, because XmlWriter attaches attributes
            /// to whichever element is open at that moment.
            /// </summary>
            public override void WriteXml(XmlWriter writer)
            {
                // The GetClass value written here is what LoadXml later reads back from the class
                // attribute.
                writer.WriteAttributeString("class", GetClass());
                writer.WriteAttributeString("name", ItemName);
                writer.WriteAttributeString("enable", XmlHelpers.BoolToStr(Enable));
                writer.WriteStartElement("TransformerConfig");
                writer.WriteStartElement("Properties");
                // Subclass attributes land on Properties, since it is the open element at this
                // point.
                WriteXmlTransProps(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            protected delegate void ReadTransDelegate(XmlReader reader, ref bool readEnd);
            /// <summary>
            /// Expects the reader on the transformer's start element, as LoadXml leaves it. An
            /// empty element returns at once with readEnd untouched, so the caller decides about
            /// its end tag. Child elements other than TransformerConfig are stepped over by Read,
            /// content included, and ignored. If the input ends before the end tag, the loop exits
            /// and readEnd also stays as it was.
            /// </summary>
            public override void ReadXml(XmlReader reader, ref bool readEnd)
            {
                if (reader.IsEmptyElement)
                    return;

                var closeOnEndPropInterfaceName = reader.Name;
                while (reader.Read())
                {
                    // Stop at this element's own end tag and report through readEnd that it has
                    // been consumed, so the caller must not call SkipToEndElement again.
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == closeOnEndPropInterfaceName)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType && reader.Name == "TransformerConfig")
                    {
                        // readEnd2 tells the caller whether the end tag of TransformerConfig is
                        // still unread. An empty element has no end tag, so it starts false and
                        // SkipToEndElement is skipped; a nested reader that consumes the end tag
                        // itself sets it back to false.
                        bool readEnd2 = !reader.IsEmptyElement;
                        if (!reader.IsEmptyElement)
                            ReadXmlTransformerConfig(reader, ref readEnd2);
                        if (readEnd2)
                            XmlHelpers.SkipToEndElement(reader);
                    }
                }
            }
                
            /// <summary>
            /// Runs with the reader on a non-empty TransformerConfig start tag. Only a Properties
            /// child is parsed; every non-empty child whose readEnd2 is still true afterwards,
            /// including Properties under the base hook, is handed to SkipToEndElement, while empty
            /// children need no skip.
            /// </summary>
            private void ReadXmlTransformerConfig(XmlReader reader, ref bool readEnd)
            {
                var closeOnEndPropInterfaceName = reader.Name;
                while (reader.Read())
                {
                    if (XmlNodeType.EndElement == reader.NodeType && reader.Name == closeOnEndPropInterfaceName)
                    {
                        readEnd = false;
                        return;
                    }
                    if (XmlNodeType.Element == reader.NodeType)
                    {
                        bool readEnd2 = !reader.IsEmptyElement;
                        var closeOnEndPropName = reader.Name;
                        // ReadXmlTransProps is called even when Properties is an empty element,
                        // which is the form WriteXml produces since it writes only attributes
                        // there, so those attributes are still read; readEnd2 is then false and no
                        // skip follows.
                        if (closeOnEndPropName == "Properties")
                            ReadXmlTransProps(reader, ref readEnd2);
                        if (readEnd2)
                            XmlHelpers.SkipToEndElement(reader);
                    }
                }
            }

            /// <summary>
            /// The reader must be on the transformer's element. Example: class="Python312"
            /// name="t1" with no enable attribute gives enableBool true; a present enable value is
            /// parsed by StrToBool. If class or name is missing, it returns null without reading
            /// further and leaves provReadEnd unchanged, while a null from CreateTransformer throws
            /// instead.
            /// </summary>
            public static Transformer LoadXml(XmlReader reader, ConfigModel configModel, ref bool provReadEnd)
            {
                Transformer transformer = null;

                var nodeClass = reader.GetAttribute("class");
                var nodeName = reader.GetAttribute("name");
                var enable = reader.GetAttribute("enable");
                bool enableBool = enable == null || XmlHelpers.StrToBool(enable);

                if (nodeClass != null && nodeName != null)
                {
                    transformer = configModel.CreateTransformer(nodeClass, nodeName, enableBool);
                    if (transformer == null)
                        throw new Exception("Unable to create Transformer class [" + nodeClass + "], name [" + nodeName + "]");
                    // ReadXml does not re-read enable; that value reaches the object only through
                    // CreateTransformer.
                    transformer.ReadXml(reader, ref provReadEnd);
                }
                return transformer;
            }

            /// <summary>
            /// The default writes no attributes, leaving Properties with none.
            /// </summary>
            protected virtual void WriteXmlTransProps(XmlWriter writer)
            {
            }

            /// <summary>
            /// Receives a property name and value from ReadXmlTransProps; the default ignores every
            /// name.
            /// </summary>
            protected virtual void OnReadXmlTransProp(string name, string value)
            {
            }

            /// <summary>
            /// Reads only the attributes of the Properties element, with OnReadXmlTransProp as the
            /// callback. It never changes readEnd, so ReadXmlTransformerConfig skips any content
            /// that follows.
            /// </summary>
            protected virtual void ReadXmlTransProps(XmlReader reader, ref bool readEnd)
            {
                XmlHelpers.ReadAttributes(reader, OnReadXmlTransProp);
            }
        }

        /// <summary>
        /// Simulator kind with no properties of its own: its overrides write nothing and accept
        /// nothing, so its Properties element carries no attributes.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class SimTransformer : Transformer
        {
            public override string GetTreeDescription()
            {
                // The RTF control words \i and \b mark the italic and bold spans.
                return @"This is a {\i Simulator Transformer interface} (class {\b Sim})";
            }

            public SimTransformer(string TransName) : base(TransName)
            {
                // Each concrete constructor calls InitDefaultProperties for its own type after the
                // base constructor has set Enable.
                XmlHelpers.InitDefaultProperties<SimTransformer>(this);
            }

            public override string GetClass()
            {
                // Written as the class attribute by WriteXml and passed back to CreateTransformer
                // by LoadXml, so changing it changes the value saved files carry.
                return "Sim";
            }

            public override string GetDescription()
            {
                return "Simulator Transformer";
            }

            protected override void WriteXmlTransProps(XmlWriter writer)
            {
            }

            protected override void OnReadXmlTransProp(string name, string value)
            {
            }
        }

        /// <summary>
        /// Same empty property set as SimTransformer; only the class name and descriptions differ.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class SimInStreamTransformer : Transformer
        {
            public override string GetTreeDescription()
            {
                return @"This is a {\i In-stream Simulator Transformer interface} (class {\b SimInStream})";
            }

            public SimInStreamTransformer(string name) : base(name)
            {
                XmlHelpers.InitDefaultProperties<SimInStreamTransformer>(this);
            }

            public override string GetClass()
            {
                return "SimInStream";
            }

            public override string GetDescription()
            {
                return "In-stream Simulator Transformer";
            }

            protected override void WriteXmlTransProps(XmlWriter writer)
            {
            }

            protected override void OnReadXmlTransProp(string name, string value)
            {
            }
        }

        /// <summary>
        /// Shared Module and Mode properties for the Python transformers. It has no GetClass
        /// override of its own and is not registered.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class PythonTransformerBase : Transformer
        {
            public PythonTransformerBase(string TransName) : base(TransName)
            {
                // For the versioned subclasses this runs before their own InitDefaultProperties
                // call, so defaults are applied for this type and then again for the subclass
                // type.
                XmlHelpers.InitDefaultProperties<PythonTransformerBase>(this);
            }

            public enum EMode
            {
                Conflate,
                Queue
            }

            [System.ComponentModel.Category("Transformation")]
            [PropertyOrder(10)]
            [System.ComponentModel.Description("Mandatory name of the Python module to load. Do not include .py. Do not provide full path. The module must be findable by the CacheHost through the PYTHONPATH environment variable.")]
            public string Module { get; set; }

            [System.ComponentModel.Category("Transformation")]
            [PropertyOrder(20)]
            [System.ComponentModel.Description("Mode of operation - queue or conflate when multiple updates to the same record are waiting for transformation")]
            [System.ComponentModel.DefaultValue(EMode.Conflate)]
            public EMode Mode { get; set; }

            protected override void WriteXmlTransProps(XmlWriter writer)
            {
                writer.WriteAttributeString("module", Module);
                // Example: Mode Queue is written as "queue" and Conflate as "conflate", by
                // lowering the first letter of the enum name.
                writer.WriteAttributeString("mode", XmlHelpers.LowercaseInitial(Mode.ToString()));
            }

            protected override void OnReadXmlTransProp(string name, string value)
            {
                // Names other than module and mode fall through the switch and are ignored.
                switch (name)
                {
                    case "module":
                        Module = value;
                        break;
                    case "mode":
                        // ParseEnum turns the lowercase value written by WriteXmlTransProps back
                        // into an EMode.
                        Mode = XmlHelpers.ParseEnum<EMode>(value);
                        break;
                }
            }
        }

        /// <summary>
        /// The versioned subclasses add only a class name and descriptions; Module and Mode
        /// handling is inherited.
        /// </summary>
        public class PythonTransformer311 : PythonTransformerBase
        {
            public override string GetTreeDescription()
            {
                return @"This is a {\i Python Transformer interface} (class {\b Python311}) for Python 3.11";
            }

            public PythonTransformer311(string TransName) : base(TransName)
            {
                XmlHelpers.InitDefaultProperties<PythonTransformer311>(this);
            }

            public override string GetClass()
            {
                // Python311, Python312 and Python313 are separate class values, so a saved
                // transformer keeps its version.
                return "Python311";
            }

            public override string GetDescription()
            {
                return "Python 3.11 Transformer";
            }
        }

        public class PythonTransformer312 : PythonTransformerBase
        {
            public override string GetTreeDescription()
            {
                return @"This is a {\i Python Transformer interface} (class {\b Python312}) for Python 3.12";
            }

            public PythonTransformer312(string TransName) : base(TransName)
            {
                XmlHelpers.InitDefaultProperties<PythonTransformer312>(this);
            }

            public override string GetClass()
            {
                return "Python312";
            }

            public override string GetDescription()
            {
                return "Python 3.12 Transformer";
            }
        }

        public class PythonTransformer313 : PythonTransformerBase
        {
            public override string GetTreeDescription()
            {
                return @"This is a {\i Python Transformer interface} (class {\b Python313}) for Python 3.13";
            }

            public PythonTransformer313(string TransName) : base(TransName)
            {
                XmlHelpers.InitDefaultProperties<PythonTransformer313>(this);
            }

            public override string GetClass()
            {
                return "Python313";
            }

            public override string GetDescription()
            {
                return "Python 3.13 Transformer";
            }
        }

        /// <summary>
        /// Validator kind with a schema file name and a flag for fields outside the schema.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
        public class SchemaValidatorTransformer : Transformer
        {
            public override string GetTreeDescription()
            {
                return @"This is a {\i Schema Validator Transformer interface} (class {\b SchemaValidator})";
            }

            public SchemaValidatorTransformer(string TransName) : base(TransName)
            {
                XmlHelpers.InitDefaultProperties<SchemaValidatorTransformer>(this);
            }

            public override string GetClass()
            {
                return "SchemaValidator";
            }

            public override string GetDescription()
            {
                return "Schema Validator Transformer";
            }

            [System.ComponentModel.Category("Transformation")]
            [PropertyOrder(10)]
            [System.ComponentModel.Description("Filename of schema XML file")]
            [System.ComponentModel.DefaultValue("")]
            [System.ComponentModel.Editor(typeof(PGExternalFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
            public string SchemaXML { get; set; }

            [System.ComponentModel.Category("Transformation")]
            [PropertyOrder(20)]
            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.Description("Accept updates to fields not configured in the schema")]
            public bool AllowOtherFields { get; set; }

            protected override void WriteXmlTransProps(XmlWriter writer)
            {
                writer.WriteAttributeString("schemaXML", SchemaXML);
                // BoolToStr here and StrToBool on read carry the flag through the allowOtherFields
                // attribute.
                writer.WriteAttributeString("allowOtherFields", XmlHelpers.BoolToStr(AllowOtherFields));
            }

            protected override void OnReadXmlTransProp(string name, string value)
            {
                // Unrecognised attribute names leave both properties unchanged.
                switch (name)
                {
                    case "schemaXML":
                        SchemaXML = value;
                        break;
                    case "allowOtherFields":
                        AllowOtherFields = XmlHelpers.StrToBool(value);
                        break;
                }
            }
        }

        /// <summary>
        /// Callback type RegisterTransformer takes; it is invoked once per registered transformer
        /// instance.
        /// </summary>
        public delegate void RegTransDel(ConfigModelTransformer.Transformer trans);
    }
}
