/*
 * Decides a yes/no question about an image by reading one EXIF text property from the bitmap and
 * comparing it with a configured value. Tag picks which property is read, and Operator and Value
 * define the comparison; these three settings are the user-editable, serialized state. A workflow
 * calls Analyze, which hands off to Analyse. Analyse reports 0% progress, fetches the property
 * through ExifProperties, lets the base class evaluate the comparison, then reports the result
 * text and 100%. The remaining lifecycle members do no work.
 */
using System;

using GalsaDex.Framework.Interfaces.Imaging;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using System.Drawing;
using System.Drawing.Imaging;
using GalsaDex.Framework.WorkFlowManagement.Enums;
using GalsaDex.Framework.Imaging.Exif;

namespace GalsaDex.Framework.Imaging.Analyzers
{
    [Serializable()]
    [System.ComponentModel.DefaultProperty("Name")]
    [System.Xml.Serialization.XmlRootAttribute("AnalyzeEXIFProperty")]

    public class AnalyzeEXIFProperty : ImageAnalyzer, IImageAnalyzer, IAnalyzer, IOperation, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// These initializers are the starting values for parameterless construction and
        /// deserialization, and they match the DefaultValue attributes on the properties. XML
        /// serialization and the property grid treat a value equal to DefaultValue as the default,
        /// so change an initializer and its attribute together.
        /// </summary>
        private AnalyzeEXIFPropertyTag _tag = AnalyzeEXIFPropertyTag.Title;
        private AnalyzerOperator _operator = AnalyzerOperator.EqualTo;
        private string _value = "";
        #endregion

        #region Constructor

        public AnalyzeEXIFProperty()
            : base()
        {
        }

        public AnalyzeEXIFProperty(AnalyzeEXIFPropertyTag tag, AnalyzerOperator theOperator, string theValue)
            : base()
        {
            this.Tag = tag;
            this.Operator = theOperator;
            this.Value = theValue;
        }
        #endregion

        #region Public Properties

        [PropertyInfo("Name", "The name of this image analyzer.", "Standard")]
        public string Name
        {
            get
            {
                return "Examine EXIF Property";
            }
        }

        [PropertyInfo("Description", "A description of what this image analyzer action will do.", "Standard")]
        public string Description
        {
            get
            {
                return "Analyzes a particular EXIF property that is stored with the current image.";
            }
        }

        [PropertyInfo("Category Path", "A suggested category of this image analyzer.", "Standard")]
        public string CategoryPath
        {
            get
            {
                return "EXIF";
            }
        }

        /// <summary>
        /// Hidden from the property grid; it tells callers that Analyze returns an AnalyzerYesNo,
        /// the same type Analyse casts its evaluation result to.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override Type AnswerType
        {
            get
            {
                return typeof(AnalyzerYesNo);
            }
        }

        [System.ComponentModel.DefaultValue(AnalyzeEXIFPropertyTag.Title)]
        [PropertyInfo("Tag", "The EXIF tag to analyze.", "Basic Settings", null, 0)]
        public AnalyzeEXIFPropertyTag Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        [PropertyInfo("Operator", "The operator to use when comparing the value with the EXIF tag.", "Basic Settings",
            typeof(GalsaDex.Framework.WorkFlowManagement.Converters.AnalyzerOperatorConverter), 1)]
        [System.ComponentModel.DefaultValue(AnalyzerOperator.EqualTo)]
        public AnalyzerOperator Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }

        [PropertyInfo("Value", "The value to compare with the EXIF tag value.", "Basic Settings", null, 2)]
        [System.ComponentModel.DefaultValue("")]
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        #endregion

        #region IImageProcessor Members

        public void PreProcessing()
        {
        }

        /// <summary>
        /// Entry point through the base type; it returns the same AnalyzerYesNo as Analyse, boxed
        /// as Enum.
        /// </summary>
        public override Enum Analyze(Bitmap bitmap, Region region)
        {
            return Analyse(bitmap, region);

        }

        public AnalyzerYesNo Analyse(Bitmap bitmap, Region region)
        {
            //report
            this.PercentageChanged(0);
            this.MessageChanged("Analyzing...");

            string tagValue = "";
            // Maps the analyzer's own tag choice to the EXIF tag id to read; for example, Comments
            // reads ExifUserComment and Title reads ImageTitle. A Tag outside these five cases
            // leaves tagValue empty, so the comparison runs against an empty string.
            switch (_tag)
            {
                case AnalyzeEXIFPropertyTag.Artist:
                    tagValue = ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.Artist);
                    break;
                case AnalyzeEXIFPropertyTag.Comments:
                    tagValue = ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.ExifUserComment);
                    break;
                case AnalyzeEXIFPropertyTag.Copyright:
                    tagValue = ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.Copyright);
                    break;
                case AnalyzeEXIFPropertyTag.Description:
                    tagValue = ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.ImageDescription);
                    break;
                case AnalyzeEXIFPropertyTag.Title:
                    tagValue = ExifProperties.GetImageProperty(bitmap, ExifPropertyTags.ImageTitle);
                    break;
            }

            // Passes the value read from the image, the chosen operator and the configured Value
            // to the base class's evaluation, and casts the result to AnalyzerYesNo to match
            // AnswerType.
            AnalyzerYesNo answer = (AnalyzerYesNo)EvaluateExpression(tagValue, _operator, _value, false);

            //report
            this.MessageChanged(string.Format("Result is: {0}", GetAnswerText(answer)));
            // Progress reaches 100 only after the result message, so listeners receive the answer
            // before completion.
            this.PercentageChanged(100);

            return answer;
        }

        public void Dispose()
        {
        }


        public void PostProcessing()
        {
        }

        /// <summary>
        /// Reports the settings as valid for any Tag, Operator and Value, including an empty Value.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public void Initialise()
        {
        }

        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }
        #endregion
    }
}
