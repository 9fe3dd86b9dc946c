using TordeRio.Dix.Interfaces.Data;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.Results;
using TordeRio.Dix.Interfaces.State;
using System.Xml.Xsl;

namespace TordeRio.Dix.Interfaces.Report
{
    /// <summary>
    /// Generates reports from XML and XSL to PDF and builds preview states. Each
    /// CreateReportPreviewState overload adds parameters to the previous one.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixReport
    {
        /// <summary>
        /// Generates the PDF directly and returns an IDixFatalError for the outcome. args and
        /// VehicleIdentificationCountry default to null when omitted.
        /// </summary>
        IDixFatalError GenerateReport(string xmlFilename, string xslFilename, string pdfFilename,
            bool vehicleIsVisible, bool usePredefinedVehicleFoStylesheet, 
            bool workshopIsVisible, bool usePredefinedWorkshopFoStylesheet,
            string userComment, XsltArgumentList args = null, string VehicleIdentificationCountry = null);

        /// <summary>
        /// Erstellt einen IDixState zum Preview eines Berichtes.
        /// </summary>
        /// <param name="xmlFilename">Xml-Datei</param>
        /// <param name="xslFilename">Xsl-Template</param>
        /// <param name="pdfFilename">Ausgabedatei</param>
        /// <param name="usePredefinedVehicleFoStylesheet">Wenn true, wird der in Xml-Datei angegebene Square-Fo-Stylesheets verwendet ansonsten erzeugten Stylesheet aus Xml-Template</param>
        /// <param name="usePredefinedWorkshopFoStylesheet">Wenn true, wird der in Xml-Datei angegebene Square-Fo-Stylesheets verwendet ansonsten erzeugten Stylesheet aus Xml-Template</param>
        /// <param name="result">Ein IDixResult. Falls angegeben, fehlt die Abfrage nach der Messnummer. Die Resultelemente in der gleichen XML-Datei werden überschrieben und sind somit in der Datei nur einmalig vorhanden. Die Messnummer wird aus der XML-Datei übernommen.</param>
        /// <returns>DixState, um Berichtsvorschau für die Messung anzuzeigen.</returns>
        IDixState CreateReportPreviewState(string xmlFilename, string xslFilename, string pdfFilename,
           bool usePredefinedVehicleFoStylesheet, 
           bool usePredefinedWorkshopFoStylesheet, IDixResult resultTemplate);

        /// <summary>
        /// Adds control over taking the result id and the comment from resultTemplate.
        /// </summary>
        IDixState CreateReportPreviewState(string xmlFilename, string xslFilename, string pdfFilename,
            bool usePredefinedVehicleFoStylesheet, 
            bool usePredefinedWorkshopFoStylesheet, 
            IDixResult resultTemplate,
            bool useResultIdFromResultTemplate,
            bool initCommentFromResultTemplate);

        /// <summary>
        /// Erstellt einen IDixState zum Preview eines Berichtes.
        /// </summary>
        /// <param name="xmlFilename">Xml-Datei</param>
        /// <param name="xslFilename">Xsl-Template</param>
        /// <param name="pdfFilename">Ausgabedatei</param>
        /// <param name="usePredefinedVehicleFoStylesheet">Wenn true, wird der in Xml-Datei angegebene Square-Fo-Stylesheets verwendet ansonsten erzeugten Stylesheet aus Xml-Template</param>
        /// <param name="usePredefinedWorkshopFoStylesheet">Wenn true, wird der in Xml-Datei angegebene Square-Fo-Stylesheets verwendet ansonsten erzeugten Stylesheet aus Xml-Template</param>
        /// <param name="result">Ein IDixResult. Falls angegeben, fehlt die Abfrage nach der Messnummer. Die Resultelemente in der gleichen XML-Datei werden überschrieben und sind somit in der Datei nur einmalig vorhanden. Die Messnummer wird aus der XML-Datei übernommen.</param>
        /// <param name="useResultIdFromBufferMemory">Weitere mögliche Parameter ermöglichen in der DEva-Ausführung der AuswahlVeränderung der ResultId., z.B. beim Drucken eines importierten Ergebnisses.
        /// <param name="initCommentFromResultTemplate">Otional kann man den im Result eingegebenen Comment zuordnen. Der im Vehicle eingegebene Comment bleibt erhalten.</param>
        /// <param name="ShowVehicleIdentificationSK">Setzt sichtbar &amp; aktiviert den Softkey &quot;Fahrzeugidentifikation&quot;</param>
        /// <param name="ShowEditSK">Setzt sichtbar &amp; aktiviert den Softkey &quot;Bearbeiten&quot;</param>
        /// <param name="ShowSaveSK">Setzt sichtbar &amp; aktiviert den Softkey &quot;Abspeichern&quot;</param>
        /// <param name="ShowSKPrint">Macht sichtbar, aktiviert den Softkey &quot;Drucken&quot;. Fehlt dieser Wert wird anhand von <paramref name="ShowSaveSK"/> der Zustand gesetzt.</param>
        /// <returns>DixState, um Berichtsvorschau für die Messung anzuzeigen.</returns> 
        IDixState CreateReportPreviewState(string xmlFilename, string xslFilename, string pdfFilename,
            bool usePredefinedVehicleFoStylesheet, 
            bool usePredefinedWorkshopFoStylesheet, 
            IDixResult resultTemplate,
            bool useResultIdFromResultTemplate,
            bool initCommentFromResultTemplate, 
            bool ShowVehicleIdentificationSK, 
            bool ShowEditSK, 
            bool ShowSaveSK, 
            bool ShowSKPrint);

        /// <summary>
        /// Adds an XsltArgumentList passed to the transformation.
        /// </summary>
        IDixState CreateReportPreviewState(string xmlFilename, string xslFilename, string pdfFilename,
            bool usePredefinedVehicleFoStylesheet, 
            bool usePredefinedWorkshopFoStylesheet,
            IDixResult resultTemplate,
            bool useResultIdFromResultTemplate,
            bool initCommentFromResultTemplate,
            bool ShowVehicleIdentificationSK,
            bool ShowEditSK,
            bool ShowSaveSK,
            bool ShowSKPrint,
            XsltArgumentList argsList);

        /// <summary>
        /// Adds the vehicle identification country.
        /// </summary>
        IDixState CreateReportPreviewState(string xmlFilename, string xslFilename, string pdfFilename,
          bool usePredefinedVehicleFoStylesheet,
          bool usePredefinedWorkshopFoStylesheet,
          IDixResult resultTemplate,
          bool useResultIdFromResultTemplate,
          bool initCommentFromResultTemplate,
          bool ShowVehicleIdentificationSK,
          bool ShowEditSK,
          bool ShowSaveSK,
          bool ShowSKPrint,
          XsltArgumentList argsList,
          string VehicleIdentificationCountry);

    }
}
