/*
 * Supplies every user-facing text of the interface. Each field is picked from a two-entry array,
 * German first and English second, by the Lang extension, which indexes the array with
 * XmlAppSettings.LanguageIdx. The picks happen in static field initializers, which run once, no
 * later than the first access to a field, so the language index must already be loaded by then. A
 * later change of the index leaves these texts as they were for the rest of the process. Only the
 * chosen string is kept; each array becomes garbage as soon as its field is set.
 */
using TordeTix.Xml;
using System;
using System.Windows.Forms;

namespace TordeTix.Utils
{
	/// <summary>
	/// Initializers run top to bottom, and none reads another field of this class, so fields can be
	/// reordered freely; a new field built from a later one would see null. The fields are not
	/// readonly, so an assignment anywhere replaces the text for every later reader.
	/// </summary>
	public static class AppStrings
	{
		// Tooltips
		public static String TooltipReset				= new String[] { "Führt einen Geräte-Reset aus.",											"Performs a device reset." }.Lang();
		/// <summary>
		/// Tooltip texts are plain sentences with no format placeholders, so they need no
		/// String.Format call before being shown.
		/// </summary>
		public static String TooltipDeviceSelect		= new String[] { "Wählt das selektierte Gerät aus, indem die passende Gerätedatei geladen wird.", "Selects the selected device by loading the appropriate device file." }.Lang();
		public static String TooltipFactorySettings	= new String[] { "Setzt alle Parameter des Gerätes auf Werkswerte zurück.",									"Resets all device parameters to factory settings." }.Lang();
		public static String TooltipExtendedInfos		= new String[] { "Gibt erweiterte Informationen zum Gerät zurück.",													"Returns extended information about the device." }.Lang();
		public static String TooltipDisconnect			= new String[] { "Gerät trennen und Schnittstelle freigeben.",																"Disconnect the device and release the interface." }.Lang();
		public static String TooltipOk					= new String[] { "Übernimmt die eingegebenen Daten.",																		"Accepts the data entered." }.Lang();
		public static String TooltipCancel				= new String[] { "Verwirft die eingegebenen Daten.",																		"Discards the entered data." }.Lang();
		public static String TooltipHelp				= new String[] { "Zeigt Hilfe zum aktuellen Kontext an.",																	"Displays help on the current context." }.Lang();
		/// <summary>
		/// The UpdateAll label among the other texts below is a separate field and is translated on
		/// its own, apart from this tooltip.
		/// </summary>
		public static String TooltipUpdateAll			= new String[] { "Update für alle Dateien durchführen, für die ein Update vorliegt.",										"Perform update for all files for which an update is available." }.Lang();
		public static String TooltipUpdateCheck		= new String[] { "Prüft, ob Updates für die zu überwachenden Dateien vorliegen.",											"Checks whether updates are available for the files to be monitored." }.Lang();

		// Format Strings
		public static String TemplateDeviceFirmwareUpdateAvailable		= new String[] { "Firmwareupdate verfügbar\n\nVerfügbar: '{0}'\nGerät: '{1}'",						"Firmwareupdate available\n\nAvailable: '{0}'\nDevice: '{1}'" }.Lang();
		/// <summary>
		/// This and the neighbouring firmware templates take the same two arguments in the same
		/// order, {0} the available version and {1} the device version. One call with the same
		/// arguments can therefore format any of the three.
		/// </summary>
		public static String TemplateDeviceFirmwareIsUptodate			= new String[] { "Die Firmware ist aktuell\n\nVerfügbar: '{0}'\nGerät: '{1}'",				"Firmware up to date\n\nAvailable: '{0}'\nDevice: '{1}'" }.Lang();
		public static String TemplateDeviceFirmwareDowngradeAvailable	= new String[] { "Firmwaredowngrade verfügbar, nicht empfohlen !\n\nVerfügbar: '{0}'\nGerät: '{1}'", "Firmwaredowngrade available, not recommended !\n\nAvailable: '{0}'\nDevice: '{1}'" }.Lang();
		/// <summary>
		/// Needs five arguments: with "X", 12, 1, 4711 and 100 the English text reads "ID='X',
		/// FW=12, Slave=1, PNr=4711, Cycletime=100ms". The unit follows {4} directly, so pass a
		/// bare number. Fewer arguments make String.Format throw FormatException.
		/// </summary>
		public static String TemplateDeviceDriverString				= new String[] { "ID='{0}', FW={1}, Slave={2}, FNr={3}, Zykluszeit={4}ms",					"ID='{0}', FW={1}, Slave={2}, PNr={3}, Cycletime={4}ms" }.Lang();
		/// <summary>
		/// Takes four arguments in a different order from the version templates above: {0} the
		/// update target in quotes, {1} device version, {2} available version, {3} firmware.
		/// Swapping {1} and {2} shows the versions the wrong way round.
		/// </summary>
		public static String TemplateFirmwareUpdate					= new String[] { "FIRMWARE-UPDATE FÜR '{0}' DURCHFÜHREN?\n\nGERÄTEVERSION: '{1}'\nVERFÜGBARE VERSION: '{2}'\nFIRMWARE: '{3}'\n\nDIESER VORGANG DARF NICHT UNTERBROCHEN WERDEN!", "EXECUTE FIRMWARE UPDATE FOR '{0}'?\n\nDEVICE VERSION: '{1}'\nAVAILABLE VERSION: '{2}'\nFIRMWARE: '{3}'\n\nTHIS PROCEDURE MUST NOT BE INTERRUPTED!" }.Lang();
		/// <summary>
		/// {0} sits on its own lines between a blank line and the question, so a multi-line list
		/// can be passed whole.
		/// </summary>
		public static String TemplateUpdatesAvailable					= new String[] { "Es sind Updates vorhanden.\n\n{0}\nSollen die Dateien aktualisiert werden ?",							"There are updates available.\n\n{0}\nShould the files be updated ?" }.Lang();
		/// <summary>
		/// Needs six arguments: {0} to {4} are the counts and {5} is the separator placed between
		/// them. With counts 10, 7, 2, 1, 0 and "\n", the English text gives five lines from
		/// "Total: 10" to "Downgrades: 0". The German text adds a heading line and ends with a
		/// separator, so the two languages differ in line count.
		/// </summary>
		public static String TemplateUpdateReport						= new String[] { "Dateiüberprüfung{5}Gesamt: {0}{5}Aktuell: {1}{5}Upgrades: {2}{5}Neue: {3}{5}Downgrades: {4}{5}",
																																							"Total: {0}{5}Current: {1}{5}Upgrades: {2}{5}New: {3}{5}Downgrades: {4}" }.Lang();
		/// <summary>
		/// {0} appears inside single quotes, so pass the bare name without quotes of its own.
		/// </summary>
		public static String TemplateSaveChanges						= new String[] { "Sollen die Änderungen in '{0}' gespeichert werden?",										"Should the changes in '{0}' be saved?" }.Lang();

		// Strings for logs
		public static String DeviceFactorySettingsQuestion				= new String[] { "Soll das Gerät auf seine Werkswerte gesetzt werden?",										"Should the device set to its factory settings?" }.Lang();
		/// <summary>
		/// The status messages from here on contain no placeholders; the texts that take a value
		/// are the Template fields above.
		/// </summary>
		public static String DeviceFileLoaded							= new String[] { "Gerätedatei geladen",																		"Device file loaded" }.Lang();
		public static String DeviceFileSaved							= new String[] { "Gerätedatei gespeichert",																	"Device file saved" }.Lang();
		/// <summary>
		/// DeviceFirmwareUpdateStart, this abort text and DeviceFirmwareUpdateEnd cover the stages
		/// of an update run, each as its own message.
		/// </summary>
		public static String DeviceFirmwareUpdateAbort					= new String[] { "Firmwareupdate abgebrochen",																"Firmwareupdate canceled" }.Lang();
		public static String DeviceFirmwareUpdateEnd					= new String[] { "Firmwareupdate erfolgreich durchgeführt",													"Firmwareupdate succesfully done" }.Lang();
		public static String DeviceFirmwareUpdateHint1					= new String[] { "DER VORGANG KANN NICHT RÜCKGÄNGIG GEMACHT WERDEN !",										"THE PROCESS CAN NOT BE UNDONE !" }.Lang();
		public static String DeviceFirmwareUpdateHint2					= new String[] { "WÄHREND DES VORGANGS DAS PROGRAMM NICHT BEENDEN !",										"DO NOT QUIT THE PROGRAM DURING THE PROCESS !" }.Lang();
		public static String DeviceFirmwareUpdateHint3					= new String[] { "TRENNEN SIE WÄHREND DES VORGANGS NICHT DIE VERBINDUNG !",									"DO NOT DISCONNECT THE DEVICE DURING THE PROCESS !" }.Lang();
		/// <summary>
		/// Asks before an update with a chosen file; unlike TemplateFirmwareUpdate it names no
		/// versions and needs no arguments.
		/// </summary>
		public static String DeviceFirmwareUpdateQuestion				= new String[] { "Soll ein Firmwareupdate mit dieser Datei durchgeführt werden?",							"Should a firmware update be carried out with this file?" }.Lang();
		public static String DeviceFirmwareUpdateStart					= new String[] { "Start Firmwareupdate",																	"Start firmwareupdate" }.Lang();
		public static String DeviceFound								= new String[] { "Gerät gefunden",																			"Device found" }.Lang();
		public static String DeviceLoaded								= new String[] { "Gerät geladen",																			"Device loaded" }.Lang();
		/// <summary>
		/// Near duplicate of NoDeviceFound further down, which ends with a full stop and uses
		/// different German wording; each field must be edited on its own.
		/// </summary>
		public static String DeviceNotFound							= new String[] { "Es wurde kein Gerät gefunden",															"No device found" }.Lang();
		public static String DeviceWrongFound							= new String[] { "Falsches oder kein Gerät gefunden",														"Wrong or no device found" }.Lang();
		public static String DeviceReadCanceled						= new String[] { "Gerät lesen abgebrochen.",																"Device reading canceled" }.Lang();
		/// <summary>
		/// Like the other incomplete or failed messages, this one sends the user to the log file
		/// for details instead of carrying them in the text.
		/// </summary>
		public static String DeviceReadIncomplete						= new String[] { "Gerät lesen unvollständig oder fehlerhaft. Details siehe Logdatei.",						"Device read incomplete or faulty. See log file for details." }.Lang();
		/// <summary>
		/// The in-progress text ends with " ..."; its outcomes are the Successfully, Incomplete and
		/// Canceled fields next to it, and DeviceWrite follows the same pattern.
		/// </summary>
		public static String DeviceRead								= new String[] { "Gerät lesen ...",																			"Device reading ..." }.Lang();
		public static String DeviceReadSuccessfully					= new String[] { "Gerät lesen erfolgreich.",																"Device reading successfully" }.Lang();
		public static String DeviceResetDone							= new String[] { "Reset des Gerätes durchgeführt",															"Device Reset done" }.Lang();
		/// <summary>
		/// The Question texts, such as this one, the factory settings question and the overwrite
		/// questions, end with a question mark and ask for a yes or no answer.
		/// </summary>
		public static String DeviceResetQuestion						= new String[] { "Soll ein Reset des Gerätes durchgeführt werden?",											"Should a reset of the device be done?" }.Lang();
		public static String DeviceSetToFactorySettingsDone			= new String[] { "Gerät auf Werkswerte gesetzt",															"Device set to factory settings" }.Lang();
		public static String DeviceWriteCanceled						= new String[] { "Gerät schreiben abgebrochen",																"Device writing canceled" }.Lang();
		public static String DeviceWriteIncomplete						= new String[] { "Gerät schreiben unvollständig oder fehlerhaft. Details siehe Logdatei.",					"Device write incomplete or faulty. See log file for details." }.Lang();
		public static String DeviceWrite								= new String[] { "Gerät schreiben ...",																		"Device writing ..." }.Lang();
		public static String DeviceWriteSuccessfully					= new String[] { "Gerät schreiben erfolgreich.",															"Device writing successfully" }.Lang();
		public static String FileAndDeviceNotMatch						= new String[] { "Die Gerätedatei passt nicht zum Gerät.",													"The device file does not match the device" }.Lang();
		public static String FileDownloadSuccess						= new String[] { "Download erfolgreich",																	"File download successfully" }.Lang();
		public static String FileDownloadFailed						= new String[] { "Download fehlgeschlagen. Details siehe Logfile.",										"Download failed. See log file for details." }.Lang();
		public static String FilesOpenFailed							= new String[] { "Es konnnten nicht alle Dateien geöffnet werden. Details siehe Logfile.",					"Not all files could be opened. See log file for details." }.Lang();
		public static String FileNotAvailable							= new String[] { "Die Datei ist nicht verfügbar",															"The File is not available" }.Lang();
		public static String FileOverwriteQuestion						= new String[] { "Soll die Datei überschrieben werden?",													"Should the file be overwritten?" }.Lang();
		public static String InterfaceOpenFailure						= new String[] { "Die Schnittstelle lässt sich nicht öffnen.",												"The interface cannot be opened." }.Lang();
		/// <summary>
		/// InternetDisabled and InternetEnabled form a pair. InternetNotAvailable and
		/// MissingInternetConnection further down are separate texts for a missing connection.
		/// </summary>
		public static String InternetDisabled							= new String[] { "Internet gesperrt.",																		"Internet disabled." }.Lang();
		public static String InternetEnabled							= new String[] { "Internet freigegeben.",																	"Internet enabled." }.Lang();
		public static String InternetNotAvailable						= new String[] {	"Kein Zugriff auf das Internet möglich.\nEinige Funktionen sind deshalb nicht verfügbar.",
																															"No access to the Internet possible.\nSome functions are therefore not available." }.Lang();
		public static String LoggingStarted							= new String[] { "Loggen aktiv",																			"Logging activated" }.Lang();
		public static String LoggingStopped							= new String[] { "",																						"" }.Lang();
		/// <summary>
		/// NewFileAvailable is a notice, and NewFilesUpdateQuestion is the yes or no prompt for the
		/// same state.
		/// </summary>
		public static String NewFileAvailable							= new String[] { "Es sind neue Datei(en) verfügbar",														"New file(s) available" }.Lang();
		public static String NewFilesUpdateQuestion						= new String[] { "Es sind neue Datei(en) verfügbar. Sollen diese Dateien aktualisiert werden?",				"New file(s) available. Update these files?" }.Lang();
		public static String NewPackageAvailable						= new String[] { "Neues Installationspaket verfügbar",														"New installation package available" }.Lang();
		public static String NoDeviceDriverLoaded						= new String[] { "Kein Gerätetreiber geladen",																"No device driver loaded" }.Lang();
		public static String NoDeviceFileLoad							= new String[] { "Es ist keine Gerätedatei geladen.",														"There is no device file loaded" }.Lang();
		public static String NoGatewayAvailable						= new String[] { "Kein Gateway verfügbar.",																	"No Gateway available." }.Lang();
		public static String NoDeviceFound								= new String[] { "Kein Gerät gefunden.",																	"No device found." }.Lang();
		public static String NoNetworkAvailable						= new String[] { "Kein Netzwerk verfügbar.",																"No Network available." }.Lang();
		/// <summary>
		/// Direction matters: this one asks to replace program data with device data, and
		/// OverwriteDeviceData asks for the reverse. Mixing them up would invert the meaning of the
		/// user's answer.
		/// </summary>
		public static String OverwriteApplicationData					= new String[] { "Sollen die Programmdaten mit den Gerätedaten überschrieben werden?",						"Should the Application data be overwritten with the device data?" }.Lang();
		public static String OverwriteDeviceData						= new String[] { "Sollen die Gerätedaten mit den Programmdaten überschrieben werden?",						"Should the Device data be overwritten with the Application data?" }.Lang();
		/// <summary>
		/// The quoted button name matches the Connect text below in each language, "Verbinden" and
		/// "Connect". If that label changes, this sentence must change with it, or the hint names a
		/// button that does not exist.
		/// </summary>
		public static String ProgramStartedAndReady					= new String[] { "Bitte Gerät auswählen oder Knopf 'Verbinden' drücken, wenn ein Gerät angeschlossen ist.",	"Please select a device or push the 'Connect' button if a device is attached." }.Lang();
		public static String ScanForSerialDevices						= new String[] { "Suche Geräte auf seriellen Schnittstellen.",												"Scan Devices on serial ports." }.Lang();
		public static String ScanForTcpDevices							= new String[] { "Suche Geräte auf Ethernet Schnittstellen.",												"Scan Devices on ethernet ports." }.Lang();
		/// <summary>
		/// Start and finish texts of a device search; the start text ends with " ..." like the read
		/// and write progress texts.
		/// </summary>
		public static String SearchDevicesStart						= new String[] { "Geräte suchen ...",																		"Searching for devices ..." }.Lang();
		public static String SearchDevicesFinish						= new String[] { "Geräte suchen beendet.",																	"Search devices finished." }.Lang();
		public static String SelectDeviceOrOpenFile						= new String[] { "Bitte Gerät auswählen, Datei öffnen oder mit Gerät verbinden.",							"Select a device, open a device file or connect to a device" }.Lang();
		public static String UnknownDeviceFound						= new String[] { "Unbekanntes Gerät gefunden",																"Unknown device found" }.Lang();
		/// <summary>
		/// Only the German text has a line break, so the question stands on its own line in German
		/// and runs on in English.
		/// </summary>
		public static String UpdatesAvailable							= new String[] { "Es sind Updates vorhanden.\nSollen die Daten aktualisiert werden?",						"There are updates available. Should the data be updated?" }.Lang();
		public static String UpdateCheckUndefined						= new String[] { "VERFÜGBARE FIRMWARE KONNTE NICHT ERMITTELT WERDEN.",										"AVAILABLE FIRMWARE COULD NOT BE DETERMINED." }.Lang();
		/// <summary>
		/// The update check result texts are in capitals and stand alone; unlike
		/// TemplateDeviceFirmwareIsUptodate, they show no version numbers.
		/// </summary>
		public static String UpdateCheckEqual							= new String[] { "DIE FIRMWARE IST AKTUELL.",																"THE FIRMWARE IS UP TO DATE." }.Lang();
		public static String UpdateCheckUpdateRecommended				= new String[] { "UPDATE EMPFOHLEN.",																		"UPDATE RECOMMENDED." }.Lang();
		public static String UpdateCheckUpdateRequired					= new String[] { "UPDATE ERFORDERLICH.",																	"UPDATE REQUIRED." }.Lang();
		public static String UpdateCheckClarificationRequired			= new String[] { "BITTE RÜCKSPRACHE MIT DEM HERSTELLER.",													"PLEASE CONSULT THE MANUFACTURER." }.Lang();

		// Others
		public static String About										= new String[] { "Über",		"About" }.Lang();
		/// <summary>
		/// Labels from here on are short words or phrases. Several are the same in both languages,
		/// such as Details, Download, Firmware or Update. They still go through Lang, so every
		/// field keeps one form and a translation can later differ without changing the code around
		/// it.
		/// </summary>
		public static String AllSignals								= new String[] { "Alle Signale", "All Signals" }.Lang();
		public static String Cancel									= new String[] { "Abbrechen",	"Cancel" }.Lang();
		public static String Check										= new String[] { "Prüfen",		"Check" }.Lang();
		public static String CheckFailed								= new String[] { "Prüfung fehlgeschlagen, Schreibrechte?", "Check failed, access rights?" }.Lang();
		public static String CheckForUpdate							= new String[] { "Auf Update prüfen", "Check for update" }.Lang();
		public static String ClearLogData								= new String[] { "Logdaten löschen",		"Clear Logdata" }.Lang();
		public static String ClearMessages								= new String[] { "Meldungen löschen",	"Clear Messages" }.Lang();
		public static String CollapseAll								= new String[] { "Alle zuklappen",		"Collapse all" }.Lang();
		public static String Connect									= new String[] { "Verbinden",			"Connect" }.Lang();
		public static String Connection								= new String[] { "Verbindung",			"Connection" }.Lang();
		public static String ConnectOver								= new String[] { "Verbinden über",		"Connect over" }.Lang();
		public static String Current									= new String[] { "Aktuell",				"Current" }.Lang();
		public static String DataNotSync								= new String[] { "Daten nicht synchron mit Gerät", "Data not synchron with device" }.Lang();
		public static String DataSheet									= new String[] { "Datenblatt", "Datasheet" }.Lang();
		public static String Data										= new String[] { "Daten", "Data" }.Lang();
		public static String DataSync									= new String[] { "Daten Synchron mit Gerät", "Data synchron with device" }.Lang();
		public static String Description								= new String[] { "Beschreibung", "Description" }.Lang();
		public static String Details									= new String[] { "Details", "Details" }.Lang();
		public static String Device									= new String[] { "Gerät",			"Device" }.Lang();
		public static String DeviceData								= new String[] { "Gerätedaten",		"Device data" }.Lang();
		public static String DeviceFunctions							= new String[] { "Gerätefunktionen",	"Device functions" }.Lang();
		public static String DeviceSettings							= new String[] { "Geräteeinstellungen", "Device settings" }.Lang();
		public static String DeviceFile								= new String[] { "Gerätedatei",		"Device file" }.Lang();
		public static String DeviceName								= new String[] { "Gerätename",		"Device name" }.Lang();
		public static String DevicesFound								= new String[] { "Gefundene Geräte", "Devices found" }.Lang();
		public static String Diagnosis									= new String[] { "Diagnose",		"Diagnosis" }.Lang();
		public static String Diagramm									= new String[] { "Diagramm",		"Diagram" }.Lang();
		public static String Disconnect								= new String[] { "Trennen",		"Disconnect" }.Lang();
		public static String Documentation								= new String[] { "Dokumentation",	"Documentation" }.Lang();
		public static String DowngradeAvailable						= new String[] { "Downgrade verfügbar !", "Downgrade available !" }.Lang();
		public static String Download									= new String[] { "Download",		"Download" }.Lang();
		public static String DownloadAndUpdate							= new String[] { "Download und update", "Download and update" }.Lang();
		public static String Error										= new String[] { "Fehler",			"Error" }.Lang();
		public static String ExecuteScript								= new String[] { "Skript ausführen", "Execute script" }.Lang();
		public static String Exit										= new String[] { "Programm beenden", "Exit program" }.Lang();
		public static String ExpandAll									= new String[] { "Alle aufklappen",	"Expand all" }.Lang();
		public static String Export									= new String[] { "Export",			"Export" }.Lang();
		public static String ExtendedPorts								= new String[] { "Serielle Schnittstellen erweitert", "Serial Ports extended" }.Lang();
		public static String ExtendedInfos								= new String[] { "Erweiterte Infos", "Extended Infos" }.Lang();
		public static String Extras									= new String[] { "Extras",			"Extras" }.Lang();
		public static String FactorySettings							= new String[] { "Werkswerte",		"Factory settings" }.Lang();
		public static String File										= new String[] { "Datei",			"File" }.Lang();
		public static String FileInfo									= new String[] { "Dateiinfo",		"File info" }.Lang();
		public static String Firmware									= new String[] { "Firmware",		"Firmware" }.Lang();
		public static String FirmwareUpdate							= new String[] { "Firmware Update",	"Firmware Update" }.Lang();
		/// <summary>
		/// Has the FileDialog.Filter form: the text before "|" is the visible description and the
		/// text after it is the pattern. Only the description is translated, and both keep *.xml. A
		/// missing "|" makes FileDialog.Filter throw ArgumentException.
		/// </summary>
		public static String FilterXmlFiles							= new String[] { "XML-Dateien (*.xml)|*.xml", "XML-Files (*.xml)|*.xml" }.Lang();
		public static String Grafik									= new String[] { "Grafik",			"Graph" }.Lang();
		public static String Help										= new String[] { "Hilfe",			"Help" }.Lang();
		public static String Import									= new String[] { "Import",			"Import" }.Lang();
		public static String Info										= new String[] { "Info",			"Info" }.Lang();
		public static String InterfaceLanDirect						= new String[] { "LAN direkt",		"LAN direct" }.Lang();
		public static String InterfaceLanNetGw							= new String[] { "LAN über NetGw", "LAN over NetGw" }.Lang();
		public static String Interfaces								= new String[] { "Anschlüsse",		"Interfaces" }.Lang();
		public static String InterfaceSeriell							= new String[] { "Seriell",			"Serial" }.Lang();
		public static String Links										= new String[] { "Links",			"Links" }.Lang();
		public static String LogData									= new String[] { "Daten Loggen",	"Logging data" }.Lang();
		public static String Logging									= new String[] { "Loggen",			"Logging" }.Lang();
		public static String LogFile									= new String[] { "Logdatei",		"Logfile" }.Lang();
		public static String ManufacturingNumber						= new String[] { "Fertigungsnummer", "Manufacturing number" }.Lang();
		public static String Manual									= new String[] { "Betriebsanleitung", "Manual" }.Lang();
		public static String Messages							        = new String[] { "Meldungen",		"Messages" }.Lang();
		public static String MissingInternetConnection					= new String[] { "Keine Internetverbindung verfügbar.",	"No Internet connection available." }.Lang();
		public static String Network									= new String[] { "Netzwerk",			"Network" }.Lang();
		public static String NewFile									= new String[] { "Neue Datei",		"New File" }.Lang();
		public static String NotChecked								= new String[] { "nicht geprüft",		"not checked" }.Lang();
		public static String Open										= new String[] { "Öffnen",			"Open" }.Lang();
		public static String OpenLogfiles								= new String[] { "Logdatei(en) öffnen", "Open Logfile(s)" }.Lang();
		public static String OpenFileAndUpdate							= new String[] { "Datei öffnen und update", "Open file and update" }.Lang();
		public static String Options									= new String[] { "Optionen",			"Options" }.Lang();
		public static String Parameter									= new String[] { "Parameter",			"Parameters" }.Lang();
		public static String ParameterList								= new String[] { "Parameterliste",	"Parameter list" }.Lang();
		public static String PauseLogging								= new String[] { "Loggen pausieren",	"Pause logging" }.Lang();
		public static String Program									= new String[] { "Programm",			"Program" }.Lang();
		public static String Progress									= new String[] { "Fortschritt",		"Progress" }.Lang();
		public static String Ports										= new String[] { "Serielle Schnittstellen", "Serial Ports" }.Lang();
		public static String Print										= new String[] { "Drucken",			"Print" }.Lang();
		public static String PrintAsPdf								= new String[] { "PDF / Drucken",		"PDF / Print" }.Lang();
		public static String PrinterSelect								= new String[] { "Drucker auswählen",	"Printer select" }.Lang();
		public static String PrintPreview								= new String[] { "Druckvorschau",		"Print preview" }.Lang();
		public static String Read										= new String[] { "Lesen",				"Read" }.Lang();
		public static String ReadDevice								= new String[] { "Gerät lesen",		"Read device" }.Lang();
		public static String ReadSignals								= new String[] { "Signale lesen",		"Read Signals" }.Lang();
		public static String Readme									= new String[] { "Readme",			"Readme" }.Lang();
		public static String Reset										= new String[] { "Zurücksetzen",		"Reset" }.Lang();
		public static String Save										= new String[] { "Speichern",			"Save" }.Lang();
		public static String MergeAndSave								= new String[] { "Zusammenfügen und speichern", "Merge and save" }.Lang();
		public static String SaveGraph									= new String[] { "Grafik speichern",	"Save graph" }.Lang();
		public static String ScanDevices								= new String[] { "Geräte scannen",	"Scan devices" }.Lang();
		public static String SearchDevices								= new String[] { "Geräte suchen",		"Search devices" }.Lang();
		public static String Select									= new String[] { "Auswählen",			"Select" }.Lang();
		public static String SelectDevice								= new String[] { "Gerät auswählen",	"Select device" }.Lang();
		public static String Settings									= new String[] { "Einstellungen",		"Settings" }.Lang();
		public static String Show										= new String[] { "Anzeigen",			"Show" }.Lang();
		public static String Signals									= new String[] { "Signale",			"Signals" }.Lang();
		public static String Signal									= new String[] { "Signal",			"Signal" }.Lang();
		public static String Slaveaddress								= new String[] { "Slaveadresse",		"Slaveaddress" }.Lang();
		public static String StartLogging								= new String[] { "Loggen starten",	"Start logging" }.Lang();
		public static String StopLogging								= new String[] { "Loggen beenden",	"Stop logging" }.Lang();
		public static String Table										= new String[] { "Tabelle",			"Table" }.Lang();
		public static String Time										= new String[] { "Zeit",				"Time" }.Lang();
		public static String Timestamp									= new String[] { "Zeitstempel",		"Timestamp" }.Lang();
		public static String ToolbarConnection							= new String[] { "Symbolleiste Verbindung", "Toolbar Connection" }.Lang();
		public static String UpdateAll									= new String[] { "Update alle",		"Update all" }.Lang();
		public static String UpdateCheck								= new String[] { "Update prüfen",		"Update check" }.Lang();
		public static String Update									= new String[] { "Update",				"Update" }.Lang();
		public static String UpdateAvailable							= new String[] { "Update verfügbar",	"Update available" }.Lang();
		public static String Uebernehmen								= new String[] { "Übernehmen",		"Confirm" }.Lang();
		public static String UpdateDenied								= new String[] { "Update verweigert",	"Update denied" }.Lang();
		public static String Upload									= new String[] { "Upload",			"Upload" }.Lang();
		public static String Versions									= new String[] { "Versionen",			"Versions" }.Lang();
		public static String Verwerfen									= new String[] { "Verwerfen",			"Discard" }.Lang();
		public static String View										= new String[] { "Ansicht",			"View" }.Lang();
		public static String Warning									= new String[] { "Warnung",			"Warning" }.Lang();
		public static String Website									= new String[] { "Webseite",			"Website" }.Lang();
		public static String Write										= new String[] { "Schreiben",			"Write" }.Lang();
		public static String WriteDevice								= new String[] { "Gerät schreiben",	"Write device" }.Lang();

		// Source Status
		public static String Connected									= new String[] { "verbunden",			"connected" }.Lang();
		public static String Disconnected								= new String[] { "getrennt",			"disconnected" }.Lang();
		public static String Ok										= new String[] { "Ok",					"Ok" }.Lang();
		public static String Pending									= new String[] { "...",					"..." }.Lang();
		public static String Synchronized								= new String[] { "synchronisiert",		"synchronized" }.Lang();
		public static String SynchronizedUnknown						= new String[] { "",					"" }.Lang();
		public static String NotSynchronized							= new String[] { "nicht synchronisiert","not synchronized" }.Lang();
		public static String FileNotChanged							= new String[] { "",					"" }.Lang();
		public static String FileChanged								= new String[] { "geändert",			"changed" }.Lang();
	}

	/// <summary>
	/// Holds the Lang extension so that each text reads as new String[] { German, English }.Lang().
	/// </summary>
	public static class Extensions
	{
		public static System.String Lang(this System.String[] s)
		{
			// There is no bounds check: every array here has exactly two entries, so the index
			// must be 0 or 1. Any other value throws IndexOutOfRangeException inside the static
			// initializer of AppStrings, and every later access to that class then throws
			// TypeInitializationException. A null array would throw NullReferenceException.
			return s[XmlAppSettings.LanguageIdx];
		}
	}
}
