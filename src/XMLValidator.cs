using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;

namespace SYVILIA.TrackObjects
{
	/// <summary>
	/// This object handles the validation of the
    /// Trcklist XML file with the shipped Schema
    /// The default instation accepts two path 
    /// and file names
    /// </summary>
	public class XMLValidator
	{
        /// <summary>
        /// Variable declartions for the Constructor pattern
        /// </summary>
        private string XMLFileName;
        private string SchemaFileName;
        private XmlSchemaCollection oXmlSchemaCollection;
        /// <summary>
        /// Set true at the start of each validation and false on any
        /// validation error.
        /// </summary>
        private bool IsValid = true;

        /// <summary>
        /// Sets up the file names to check
        /// </summary>
        /// <param name="XMLFileName"></param>
        /// <param name="SchemaFileName"></param>
        public XMLValidator(string XMLFileName, string SchemaFileName)
        {
            this.XMLFileName = XMLFileName;
            this.SchemaFileName = SchemaFileName;
            oXmlSchemaCollection = new XmlSchemaCollection();
            // The schema is loaded here, so a missing or malformed schema file throws from the
            // constructor rather than from ValidateXMLFile.
            oXmlSchemaCollection.Add(null, SchemaFileName);
        }

        /// <summary>
        /// This methods instantiates an XML and XMLValidate reader pair
        /// It then enumerates through the entire contents of the XML
        /// File validating it against the schema added. 
        /// If any validation errors are found its marked as invalid,
        /// otherwise its marked as valid and passed back.
        ///  All error handling encapsulated
        /// </summary>
        /// <returns></returns>
        public bool ValidateXMLFile()
        {
            XmlTextReader reader = null;
            // Both readers start null so the finally block can close whatever was opened before a
            // failure.
            XmlValidatingReader validatingReader = null;
            IsValid = true;

            try
            {
                reader = new XmlTextReader(XMLFileName);
                validatingReader = new XmlValidatingReader(reader);
                validatingReader.Schemas.Add(oXmlSchemaCollection);
                // Auto validates against whatever schema or DTD the document declares, using the
                // collection added above.
                validatingReader.ValidationType = ValidationType.Auto;
                validatingReader.ValidationEventHandler += new ValidationEventHandler(ValidationFailed);
                // The empty loop body reads the whole document, so validation errors anywhere in
                // the file fire their events before IsValid is returned.
                do
                {
                }
                while (validatingReader.Read());

                return IsValid;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem with clsXMLValidator " + "\r\n\r\n\r\n" + ex.Message, "XML Validation ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (validatingReader != null)
                    validatingReader.Close();
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Delegate function for the ValidationEvent
        /// Just marks the state as invalid and reports the validation
        /// errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ValidationFailed(object sender, ValidationEventArgs args)
        {
            // Called once per validation error, so a file with several errors shows several
            // message boxes.
            IsValid = false;

            MessageBox.Show("Problem with clsXMLValidator " + "\r\n\r\n\r\n" + "Invalid XML File: " + args.Message, "XML Validation ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
