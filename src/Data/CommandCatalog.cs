/*
 * Holds a fixed, in-memory catalog of Windows tools, console commands, PowerShell snippets and
 * folder shortcuts, each a WinCommand with a Swedish name, description and category. Five small
 * factory helpers build the entries and set each one's CommandKind, so the large list stays one
 * call per row. Cpl does not build its own object but routes through L. The static All property is
 * filled once from these helpers and exposed read-only. Nothing changes after initialization, and
 * nothing in this class runs or checks a command; it only carries data.
 */
using System.Collections.Generic;
using WinKey.Models;

namespace WinKey.Data;

/// <summary>
/// Static because the catalog has no per-instance data: every member is either a pure factory or
/// the single shared list. Each helper fixes the fields its kind needs. L and C take a category
/// from the caller, while F, P and Cpl hard-code theirs. Only L has a separate Arguments parameter,
/// and Cpl reaches it by passing the .cpl name through.
/// </summary>
public static class CommandCatalog
{
    /// <summary>
    /// Builds a Launch entry with the program or URI in Command and anything after it in Arguments,
    /// kept as two fields rather than joined into one string. Most rows pass an empty string for
    /// args, e.g. L("regedit", ..., "regedit.exe", "", ...). Others pass real switches, such as
    /// perfmon.exe with "/rel" or rundll32.exe with "sysdm.cpl,EditEnvironmentVariables". Command
    /// can also be a URI scheme like "ms-settings:display" or "windowsdefender:", or a script like
    /// slmgr.vbs, not only an .exe. admin defaults to false, so only rows that pass admin: true are
    /// flagged as needing elevation.
    /// </summary>
    private static WinCommand L(string id, string name, string cmd, string args, string desc, string cat, bool admin = false) =>
        new() { Id = id, Name = name, Command = cmd, Arguments = args, Description = desc, Category = cat, RequiresAdmin = admin, Kind = CommandKind.Launch };

    /// <summary>
    /// Builds a Console entry that keeps the whole command line, switches included, in Command;
    /// Arguments is never assigned here. The text is stored verbatim, so it carries shell syntax.
    /// For example, renewip chains two commands with &amp;&amp;, and the report rows embed
    /// %USERPROFILE% inside escaped quotes, as in powercfg /batteryreport /output
    /// "%USERPROFILE%\Desktop\batterirapport.html". The caller supplies the category, which is why
    /// the winget rows can be Console entries filed under the same "PowerShell &amp; winget"
    /// category that P uses. admin defaults to false.
    /// </summary>
    private static WinCommand C(string id, string name, string cmd, string desc, string cat, bool admin = false) =>
        new() { Id = id, Name = name, Command = cmd, Description = desc, Category = cat, RequiresAdmin = admin, Kind = CommandKind.Console };

    /// <summary>
    /// Builds a Folder entry with the target path in Command and the category always "Mappar".
    /// RequiresAdmin is not assigned here, so an entry can't be marked for elevation through this
    /// helper. The one elevated row in that section, hostsedit, is therefore built with L and gets
    /// Kind Launch even though it shares the category. Paths are stored unexpanded, either in
    /// shell-folder form such as "shell:startup" or "shell:common startup", or in
    /// environment-variable form such as "%WINDIR%\\Temp".
    /// </summary>
    private static WinCommand F(string id, string name, string path, string desc) =>
        new() { Id = id, Name = name, Command = path, Description = desc, Category = "Mappar", Kind = CommandKind.Folder };

    /// <summary>
    /// Builds a PowerShell entry with the script text in Command and the category fixed to
    /// "PowerShell &amp; winget". The text can be a full pipeline with calculated properties, e.g.
    /// @{n='GB';e={[math]::Round($_.Size/1GB)}}. It can also be several statements separated by
    /// semicolons, as in defenderquick, which runs Start-MpScan and then outputs a string literal.
    /// Each script is one regular C# string, so single quotes need no escaping but double quotes
    /// and backslashes would. Among the rows built here, only defenderquick passes admin: true.
    /// </summary>
    private static WinCommand P(string id, string name, string ps, string desc, bool admin = false) =>
        new() { Id = id, Name = name, Command = ps, Description = desc, Category = "PowerShell & winget", RequiresAdmin = admin, Kind = CommandKind.PowerShell };

    /// <summary>
    /// Shortcut for Control Panel applets. It delegates to L with "control.exe" as Command, the
    /// .cpl file name as Arguments, and "Kontrollpanelen" as category. For example, Cpl("ncpa",
    /// "Nätverksanslutningar", "ncpa.cpl", ...) yields Command "control.exe", Arguments "ncpa.cpl"
    /// and Kind Launch. Rows that open control.exe with a keyword or canonical name instead, such
    /// as "printers" or "/name Microsoft.BitLockerDriveEncryption", call L directly with the same
    /// command and their own arguments. No Cpl row in the list passes admin: true.
    /// </summary>
    private static WinCommand Cpl(string id, string name, string cpl, string desc, bool admin = false) =>
        L(id, name, "control.exe", cpl, desc, "Kontrollpanelen", admin);

    /// <summary>
    /// Built once by the static initializer from a collection expression and exposed as
    /// IReadOnlyList. Callers get the entries in source order, grouped as the banner comments show,
    /// and cannot add or remove items through this type. Several rows repeat another row's Command
    /// and differ only in Id, Name, Description and the admin flag: cmd and cmdadmin, powershell
    /// and powershelladmin, and wt and wtadmin. Ids are not checked here for uniqueness. Categories
    /// are plain strings, so rows share a category only when the text matches exactly, including
    /// "&amp;", spaces and Swedish letters.
    /// </summary>
    public static IReadOnlyList<WinCommand> All { get; } =
    [
        // ================= Konsoler (MSC) =================
        L("compmgmt", "Datorhantering", "compmgmt.msc", "", "Samlar enhetshanteraren, diskhantering, tjänster, händelser och användare på ett ställe.", "Konsoler (MSC)", admin: true),
        L("devmgmt", "Enhetshanteraren", "devmgmt.msc", "", "Visa hårdvara, uppdatera eller avinstallera drivrutiner och hitta enheter med fel.", "Konsoler (MSC)"),
        L("diskmgmt", "Diskhantering", "diskmgmt.msc", "", "Partitionera, formatera, ändra storlek och byt enhetsbokstav på diskar.", "Konsoler (MSC)", admin: true),
        L("services", "Tjänster", "services.msc", "", "Starta, stoppa och ändra starttyp för Windows-tjänster.", "Konsoler (MSC)"),
        L("eventvwr", "Loggboken", "eventvwr.msc", "", "Händelseloggar – leta efter fel, varningar och krascher.", "Konsoler (MSC)"),
        L("taskschd", "Schemaläggaren", "taskschd.msc", "", "Se och skapa schemalagda uppgifter som körs automatiskt.", "Konsoler (MSC)"),
        L("perfmonmsc", "Prestandaövervakaren", "perfmon.msc", "", "Detaljerade prestandaräknare och datainsamlare.", "Konsoler (MSC)", admin: true),
        L("gpedit", "Redigerare för grupprinciper", "gpedit.msc", "", "Lokala grupprinciper. Finns bara i Windows Pro/Enterprise/Education.", "Konsoler (MSC)", admin: true),
        L("secpol", "Lokal säkerhetsprincip", "secpol.msc", "", "Lösenordsregler, granskning och användarrättigheter. Kräver Pro eller högre.", "Konsoler (MSC)", admin: true),
        L("lusrmgr", "Lokala användare och grupper", "lusrmgr.msc", "", "Hantera lokala konton och grupper. Kräver Pro eller högre.", "Konsoler (MSC)", admin: true),
        L("certmgr", "Certifikat – användare", "certmgr.msc", "", "Certifikat för den inloggade användaren.", "Konsoler (MSC)"),
        L("certlm", "Certifikat – dator", "certlm.msc", "", "Certifikat för hela datorn.", "Konsoler (MSC)", admin: true),
        L("fsmgmt", "Delade mappar", "fsmgmt.msc", "", "Visa utdelningar, öppna sessioner och filer som andra använder.", "Konsoler (MSC)", admin: true),
        L("wfmsc", "Brandvägg med avancerad säkerhet", "wf.msc", "", "Detaljerade in- och utgående brandväggsregler.", "Konsoler (MSC)", admin: true),
        L("tpm", "TPM-hantering", "tpm.msc", "", "Status för säkerhetskretsen TPM (krävs för Windows 11 och BitLocker).", "Konsoler (MSC)", admin: true),
        L("printmanagement", "Utskriftshantering", "printmanagement.msc", "", "Skrivare, drivrutiner och skrivarportar. Kräver Pro eller högre.", "Konsoler (MSC)", admin: true),
        L("rsop", "Resulterande principer", "rsop.msc", "", "Visar vilka grupprinciper som faktiskt gäller på datorn.", "Konsoler (MSC)", admin: true),
        L("comexp", "Komponenttjänster", "comexp.msc", "", "COM+, DCOM-inställningar och lokala tjänster.", "Konsoler (MSC)", admin: true),
        L("virtmgmt", "Hyper-V-hanteraren", "virtmgmt.msc", "", "Virtuella maskiner. Kräver att Hyper-V är aktiverat (Windows Pro).", "Konsoler (MSC)", admin: true),
        L("wmimgmt", "WMI-kontroll", "wmimgmt.msc", "", "Inställningar och säkerhet för WMI.", "Konsoler (MSC)", admin: true),

        // ================= Systemverktyg (EXE) =================
        L("taskmgr", "Aktivitetshanteraren", "taskmgr.exe", "", "Processer, prestanda, autostart och tjänster. Genväg: Ctrl+Skift+Esc.", "Systemverktyg"),
        L("msconfig", "Systemkonfiguration", "msconfig.exe", "", "Startalternativ, felsäkert läge och diagnostisk start.", "Systemverktyg", admin: true),
        L("msinfo32", "Systeminformation", "msinfo32.exe", "", "Fullständig sammanställning av hårdvara, BIOS och programvara.", "Systemverktyg"),
        L("regedit", "Registereditorn", "regedit.exe", "", "Redigera registret. Var försiktig – ändringar gäller direkt.", "Systemverktyg", admin: true),
        L("resmon", "Resursövervakaren", "resmon.exe", "", "Se exakt vilka processer som använder CPU, minne, disk och nätverk.", "Systemverktyg"),
        L("perfrel", "Tillförlitlighetsövervakaren", "perfmon.exe", "/rel", "Tidslinje över krascher, fel och installationer – bra för felsökning.", "Systemverktyg"),
        L("dxdiag", "DirectX-diagnostik", "dxdiag.exe", "", "Grafikkort, ljud och DirectX-version. Kan spara en rapport.", "Systemverktyg"),
        L("winver", "Windows-version", "winver.exe", "", "Visar exakt Windows-version och build.", "Systemverktyg"),
        L("cmd", "Kommandotolken", "cmd.exe", "", "Klassisk kommandorad.", "Systemverktyg"),
        L("cmdadmin", "Kommandotolken (admin)", "cmd.exe", "", "Kommandorad med administratörsrättigheter.", "Systemverktyg", admin: true),
        L("powershell", "PowerShell", "powershell.exe", "", "Windows PowerShell.", "Systemverktyg"),
        L("powershelladmin", "PowerShell (admin)", "powershell.exe", "", "PowerShell med administratörsrättigheter.", "Systemverktyg", admin: true),
        L("envvars", "Miljövariabler", "rundll32.exe", "sysdm.cpl,EditEnvironmentVariables", "Redigera PATH och andra miljövariabler för användaren.", "Systemverktyg"),
        L("sysadv", "Avancerade systeminställningar", "SystemPropertiesAdvanced.exe", "", "Prestanda, virtuellt minne, användarprofiler och start/återställning.", "Systemverktyg", admin: true),
        L("sysprot", "Systemskydd", "SystemPropertiesProtection.exe", "", "Slå på systemskydd och skapa återställningspunkter.", "Systemverktyg", admin: true),
        L("netplwiz", "Användarkonton (avancerat)", "netplwiz.exe", "", "Hantera konton och automatisk inloggning.", "Systemverktyg", admin: true),
        L("credman", "Autentiseringshanteraren", "control.exe", "/name Microsoft.CredentialManager", "Sparade lösenord för nätverk, webbplatser och fjärrskrivbord.", "Systemverktyg"),
        L("optionalfeatures", "Windows-funktioner", "optionalfeatures.exe", "", "Slå på/av t.ex. Hyper-V, .NET 3.5, Telnet, SMB 1 och WSL.", "Systemverktyg"),
        L("charmap", "Teckenuppsättning", "charmap.exe", "", "Hitta och kopiera specialtecken.", "Systemverktyg"),
        L("osk", "Skärmtangentbord", "osk.exe", "", "Tangentbord på skärmen.", "Systemverktyg"),
        L("magnify", "Förstoringsglaset", "magnify.exe", "", "Förstorar delar av skärmen. Avsluta med Win+Esc.", "Systemverktyg"),
        L("odbc", "ODBC-datakällor (64-bit)", "odbcad32.exe", "", "Databaskopplingar (DSN) för program.", "Systemverktyg", admin: true),
        L("iscsi", "iSCSI-initieraren", "iscsicpl.exe", "", "Anslut till iSCSI-lagring, t.ex. en Synology NAS.", "Systemverktyg", admin: true),
        L("sigverif", "Verifiering av filsignaturer", "sigverif.exe", "", "Hittar osignerade systemfiler och drivrutiner.", "Systemverktyg"),
        L("fsquirt", "Bluetooth-filöverföring", "fsquirt.exe", "", "Skicka eller ta emot filer via Bluetooth.", "Systemverktyg"),
        L("wt", "Windows Terminal", "wt.exe", "", "Moderna terminalen med flikar för cmd, PowerShell och WSL.", "Systemverktyg"),
        L("wtadmin", "Windows Terminal (admin)", "wt.exe", "", "Windows Terminal med administratörsrättigheter.", "Systemverktyg", admin: true),
        L("sndvol", "Volymmixer", "sndvol.exe", "", "Klassiska volymmixern – ljudnivå per program.", "Systemverktyg"),
        L("mblctr", "Mobilitetscenter", "mblctr.exe", "", "Ljusstyrka, batteri och presentationsläge (bärbara datorer).", "Systemverktyg"),
        L("cttune", "ClearType-justering", "cttune.exe", "", "Gör texten skarpare på skärmen.", "Systemverktyg"),
        L("dccw", "Kalibrera skärmfärger", "dccw.exe", "", "Guide för gamma, ljusstyrka, kontrast och färgbalans.", "Systemverktyg"),
        L("colorcpl", "Färghantering", "colorcpl.exe", "", "Färgprofiler (ICC) för skärmar och skrivare.", "Systemverktyg"),
        L("wbemtest", "WMI-test", "wbemtest.exe", "", "Kör WMI-frågor direkt – för felsökning och utveckling.", "Systemverktyg", admin: true),
        L("sandbox", "Windows Sandbox", "WindowsSandbox.exe", "", "Isolerad engångs-Windows för att testa program. Aktiveras under Windows-funktioner (Pro).", "Systemverktyg"),
        L("slmgr", "Licens- och aktiveringsinfo", "slmgr.vbs", "/dli", "Visar Windows-licens och aktiveringsstatus.", "Systemverktyg"),
        L("slmgrxpr", "Aktiveringens giltighet", "slmgr.vbs", "/xpr", "Visar om Windows är permanent aktiverat.", "Systemverktyg"),
        L("diskpart", "DiskPart", "diskpart.exe", "", "Avancerad diskhantering i textläge. Var mycket försiktig – kan radera diskar.", "Systemverktyg", admin: true),
        L("eudcedit", "Teckenredigeraren", "eudcedit.exe", "", "Rita egna tecken.", "Systemverktyg"),

        // ================= Kontrollpanelen =================
        L("control", "Kontrollpanelen", "control.exe", "", "Klassiska kontrollpanelen.", "Kontrollpanelen"),
        L("godmode", "God Mode", "explorer.exe", "shell:::{ED7BA470-8E54-465E-825C-99712043E01C}", "Alla inställningar i kontrollpanelen i en enda lista.", "Kontrollpanelen"),
        Cpl("appwiz", "Program och funktioner", "appwiz.cpl", "Avinstallera program och se installerade uppdateringar."),
        Cpl("ncpa", "Nätverksanslutningar", "ncpa.cpl", "Nätverkskort – IP-inställningar, DNS, aktivera/inaktivera."),
        Cpl("sysdm", "Systemegenskaper", "sysdm.cpl", "Datornamn, domän/arbetsgrupp, fjärrskrivbord och systemskydd."),
        Cpl("powercfg", "Energialternativ", "powercfg.cpl", "Energischeman, vad strömknappen gör, snabbstart."),
        Cpl("mmsys", "Ljud", "mmsys.cpl", "Uppspelnings- och inspelningsenheter, standardenhet och ljudnivåer."),
        Cpl("inetcpl", "Internetalternativ", "inetcpl.cpl", "Proxy, certifikat, säkerhetszoner och TLS-inställningar."),
        Cpl("firewall", "Windows Defender-brandväggen", "firewall.cpl", "Slå av/på brandväggen och tillåt program."),
        Cpl("timedate", "Datum och tid", "timedate.cpl", "Tidszon, tidssynkronisering och extra klockor."),
        Cpl("intl", "Region", "intl.cpl", "Format för datum, tid, tal och språk för program som inte är Unicode."),
        Cpl("mouse", "Mus", "main.cpl", "Knappar, pekarhastighet och muspekare."),
        Cpl("desk", "Bildskärm", "desk.cpl", "Upplösning och skärminställningar."),
        Cpl("joy", "Spelkontroller", "joy.cpl", "Testa och kalibrera handkontroller."),
        Cpl("bthprops", "Bluetooth-enheter", "bthprops.cpl", "Para ihop och hantera Bluetooth-enheter."),
        Cpl("wscui", "Säkerhet och underhåll", "wscui.cpl", "Säkerhetsstatus, felrapporter och automatiskt underhåll."),
        L("printers", "Enheter och skrivare", "control.exe", "printers", "Skrivare och anslutna enheter.", "Kontrollpanelen"),
        L("fonts", "Teckensnitt", "control.exe", "fonts", "Visa, installera och ta bort teckensnitt.", "Kontrollpanelen"),
        L("admintools", "Windows-verktyg", "control.exe", "admintools", "Mappen med alla administrativa verktyg.", "Kontrollpanelen"),
        L("userpasswords", "Användarkonton", "control.exe", "userpasswords", "Kontrollpanelens kontohantering.", "Kontrollpanelen"),
        L("sysremote", "Fjärrinställningar", "SystemPropertiesRemote.exe", "", "Tillåt fjärrskrivbord och fjärrhjälp till den här datorn.", "Kontrollpanelen", admin: true),
        L("bitlocker", "BitLocker-diskkryptering", "control.exe", "/name Microsoft.BitLockerDriveEncryption", "Slå på/av BitLocker och spara återställningsnyckel. Kräver Pro.", "Kontrollpanelen"),
        L("sdclt", "Säkerhetskopiering (Windows 7)", "sdclt.exe", "", "Systemavbildning och den äldre säkerhetskopieringen.", "Kontrollpanelen"),
        L("recoverydrive", "Skapa återställningsenhet", "RecoveryDrive.exe", "", "Gör ett USB-minne som kan starta och reparera Windows.", "Kontrollpanelen", admin: true),
        L("hdwwiz", "Lägg till äldre maskinvara", "hdwwiz.exe", "", "Installera drivrutin manuellt för äldre hårdvara.", "Kontrollpanelen", admin: true),

        // ================= Nätverk & fjärr =================
        L("mstsc", "Fjärrskrivbord", "mstsc.exe", "", "Anslut till en annan dator med Remote Desktop (RDP).", "Nätverk & fjärr"),
        L("msra", "Windows Fjärrhjälp", "msra.exe", "", "Be om eller erbjud hjälp via fjärrhjälp.", "Nätverk & fjärr"),
        C("ipconfig", "IP-konfiguration", "ipconfig /all", "Alla nätverkskort med IP, MAC, gateway, DNS och DHCP.", "Nätverk & fjärr"),
        C("flushdns", "Töm DNS-cachen", "ipconfig /flushdns", "Rensar sparade DNS-uppslag – bra när en sida inte hittas.", "Nätverk & fjärr", admin: true),
        C("renewip", "Förnya IP-adress", "ipconfig /release && ipconfig /renew", "Släpper och hämtar ny IP-adress från DHCP.", "Nätverk & fjärr", admin: true),
        C("ping", "Ping Google DNS", "ping 8.8.8.8", "Testar att internetanslutningen fungerar.", "Nätverk & fjärr"),
        C("pingt", "Kontinuerlig ping", "ping -t 8.8.8.8", "Pingar tills du trycker Ctrl+C – bra för att hitta avbrott.", "Nätverk & fjärr"),
        C("tracert", "Traceroute", "tracert 8.8.8.8", "Visar vägen (hopp) paketen tar ut på internet.", "Nätverk & fjärr"),
        C("nslookup", "DNS-uppslag", "nslookup google.se", "Testar att DNS-servern svarar.", "Nätverk & fjärr"),
        C("netstat", "Aktiva anslutningar", "netstat -ano", "Alla öppna portar och anslutningar med process-ID.", "Nätverk & fjärr"),
        C("arp", "ARP-tabell", "arp -a", "IP- och MAC-adresser för enheter datorn pratat med på nätet.", "Nätverk & fjärr"),
        C("route", "Routingtabell", "route print", "Visar datorns routingtabell.", "Nätverk & fjärr"),
        C("getmac", "MAC-adresser", "getmac /v", "MAC-adress för varje nätverkskort.", "Nätverk & fjärr"),
        C("wlanprofiles", "Sparade Wi-Fi-nätverk", "netsh wlan show profiles", "Alla Wi-Fi-nätverk som datorn har sparat.", "Nätverk & fjärr"),
        C("wlaninterfaces", "Wi-Fi-status", "netsh wlan show interfaces", "Signalstyrka, kanal, hastighet och vilket nät du är ansluten till.", "Nätverk & fjärr"),
        C("wlandrivers", "Wi-Fi-kortets kapacitet", "netsh wlan show drivers", "Vilka Wi-Fi-standarder och band nätverkskortet stöder.", "Nätverk & fjärr"),
        C("fwprofiles", "Brandväggsprofiler", "netsh advfirewall show allprofiles", "Status för brandväggen i domän-, privat och offentligt nätverk.", "Nätverk & fjärr"),
        C("pathping", "PathPing", "pathping 8.8.8.8", "Som tracert men mäter paketförlust per hopp (tar några minuter).", "Nätverk & fjärr"),
        C("netshare", "Delade mappar (lista)", "net share", "Visar alla utdelningar på datorn.", "Nätverk & fjärr"),
        C("netuse", "Anslutna nätverksenheter", "net use", "Visar mappade nätverksenheter, t.ex. mot en NAS.", "Nätverk & fjärr"),
        C("wlanreport", "Wi-Fi-rapport", "netsh wlan show wlanreport", "Skapar en HTML-rapport över Wi-Fi-historik och avbrott (sökvägen visas i fönstret).", "Nätverk & fjärr", admin: true),

        // ================= Underhåll & reparation =================
        C("sfc", "Kontrollera systemfiler", "sfc /scannow", "Söker efter och reparerar skadade Windows-filer.", "Underhåll & reparation", admin: true),
        C("dismcheck", "DISM – kontrollera avbildning", "DISM /Online /Cleanup-Image /ScanHealth", "Kontrollerar om Windows-avbildningen är skadad.", "Underhåll & reparation", admin: true),
        C("dismrestore", "DISM – reparera avbildning", "DISM /Online /Cleanup-Image /RestoreHealth", "Reparerar Windows-avbildningen. Kör sedan sfc /scannow.", "Underhåll & reparation", admin: true),
        C("chkdsk", "Kontrollera disk C:", "chkdsk C: /scan", "Söker efter fel i filsystemet utan att starta om.", "Underhåll & reparation", admin: true),
        C("gpupdate", "Uppdatera grupprinciper", "gpupdate /force", "Tillämpar grupprinciper direkt.", "Underhåll & reparation"),
        C("batteryreport", "Batterirapport", "powercfg /batteryreport /output \"%USERPROFILE%\\Desktop\\batterirapport.html\"", "Sparar en batterirapport på skrivbordet (bärbara datorer).", "Underhåll & reparation"),
        C("energyreport", "Energirapport", "powercfg /energy /output \"%USERPROFILE%\\Desktop\\energirapport.html\"", "Analyserar energiproblem i 60 sekunder och sparar rapport på skrivbordet.", "Underhåll & reparation", admin: true),
        C("systeminfo", "Systeminfo (text)", "systeminfo", "Installationsdatum, uppdateringar, uptime och hårdvara i textform.", "Underhåll & reparation"),
        C("driverquery", "Lista drivrutiner", "driverquery /v", "Alla installerade drivrutiner.", "Underhåll & reparation"),
        L("cleanmgr", "Diskrensning", "cleanmgr.exe", "", "Rensa temporära filer, papperskorg och gamla uppdateringar.", "Underhåll & reparation"),
        L("dfrgui", "Optimera enheter", "dfrgui.exe", "", "Defragmentera hårddiskar och kör TRIM på SSD.", "Underhåll & reparation"),
        L("rstrui", "Systemåterställning", "rstrui.exe", "", "Återställ datorn till en tidigare återställningspunkt.", "Underhåll & reparation", admin: true),
        L("mdsched", "Minnesdiagnostik", "mdsched.exe", "", "Testar RAM-minnet vid nästa omstart.", "Underhåll & reparation", admin: true),
        C("bitlockerstatus", "BitLocker-status", "manage-bde -status", "Krypteringsstatus för alla diskar.", "Underhåll & reparation", admin: true),
        C("uptime", "Drifttid sedan omstart", "net statistics workstation", "Raden ”Statistik sedan” visar när datorn startades senast.", "Underhåll & reparation"),
        C("lastshutdown", "Senaste omstart (händelselogg)", "wevtutil qe System /q:\"*[System[(EventID=1074)]]\" /c:5 /rd:true /f:text", "De fem senaste avstängningarna/omstarterna och vad som orsakade dem.", "Underhåll & reparation"),
        L("recovery", "Återställning / avancerad start", "ms-settings:recovery", "", "Starta om till avancerad start eller återställ datorn.", "Underhåll & reparation"),
        L("troubleshoot", "Felsökare", "ms-settings:troubleshoot", "", "Windows inbyggda felsökare.", "Underhåll & reparation"),

        // ================= PowerShell & winget =================
        C("wingetupgrade", "Program som kan uppdateras", "winget upgrade", "Listar installerade program som har nyare versioner (winget).", "PowerShell & winget"),
        C("wingetupgradeall", "Uppdatera alla program", "winget upgrade --all", "Uppdaterar alla program som winget hittar. Vissa kan fråga om administratör.", "PowerShell & winget"),
        C("wingetlist", "Installerade program (winget)", "winget list", "Alla installerade program med version och källa.", "PowerShell & winget"),
        P("computerinfo", "Datorinformation", "Get-ComputerInfo | Select-Object CsName,WindowsProductName,WindowsVersion,OsBuildNumber,CsManufacturer,CsModel,CsTotalPhysicalMemory,BiosSMBIOSBIOSVersion", "Datornamn, Windows-version, tillverkare, modell, minne och BIOS."),
        P("physicaldisk", "Diskarnas hälsa", "Get-PhysicalDisk | Format-Table FriendlyName,MediaType,BusType,HealthStatus,OperationalStatus,@{n='GB';e={[math]::Round($_.Size/1GB)}} -AutoSize", "Hälsostatus för hårddiskar och SSD:er."),
        P("volumes", "Diskar och ledigt utrymme", "Get-Volume | Where-Object DriveLetter | Format-Table DriveLetter,FileSystemLabel,FileSystem,HealthStatus,@{n='Ledigt GB';e={[math]::Round($_.SizeRemaining/1GB,1)}},@{n='Totalt GB';e={[math]::Round($_.Size/1GB,1)}} -AutoSize", "Alla enheter med filsystem och ledigt utrymme."),
        P("netadapter", "Nätverkskort", "Get-NetAdapter | Format-Table Name,InterfaceDescription,Status,LinkSpeed,MacAddress -AutoSize", "Alla nätverkskort med status, hastighet och MAC-adress."),
        P("netip", "IP-adresser", "Get-NetIPConfiguration", "IP, gateway och DNS per nätverkskort i läsbar form."),
        P("testnet", "Testa anslutning (port 443)", "Test-NetConnection google.se -Port 443", "Testar DNS, ping och att port 443 (HTTPS) går att nå."),
        P("services_running", "Tjänster som körs", "Get-Service | Where-Object Status -eq 'Running' | Sort-Object DisplayName | Format-Table Name,DisplayName -AutoSize", "Alla Windows-tjänster som körs just nu."),
        P("topcpu", "Mest CPU-krävande processer", "Get-Process | Sort-Object CPU -Descending | Select-Object -First 15 Name,Id,CPU,@{n='Minne MB';e={[math]::Round($_.WorkingSet64/1MB)}} | Format-Table -AutoSize", "De 15 processer som använt mest processortid."),
        P("hotfix", "Installerade uppdateringar", "Get-HotFix | Sort-Object InstalledOn -Descending | Format-Table HotFixID,Description,InstalledOn -AutoSize", "Windows-uppdateringar (KB) sorterade på datum."),
        P("defenderstatus", "Defender-status", "Get-MpComputerStatus | Select-Object AMServiceEnabled,AntivirusEnabled,RealTimeProtectionEnabled,AntivirusSignatureLastUpdated,QuickScanEndTime,FullScanEndTime", "Virusskyddets status och när det senast uppdaterades och skannade."),
        P("defenderquick", "Defender snabbsökning", "Start-MpScan -ScanType QuickScan; 'Snabbsökningen är klar.'", "Kör en snabbsökning efter skadlig kod.", admin: true),
        P("startupitems", "Autostartprogram (lista)", "Get-CimInstance Win32_StartupCommand | Format-Table Name,Command,Location -AutoSize -Wrap", "Program som startar automatiskt och var de är registrerade."),
        P("bootevents", "Senaste starttid", "(Get-CimInstance Win32_OperatingSystem).LastBootUpTime", "När datorn startades senast."),
        P("pshistory", "PowerShell-historik", "Get-Content (Get-PSReadLineOption).HistorySavePath -Tail 50", "De 50 senaste kommandona du skrivit i PowerShell."),
        P("wsllist", "WSL-distributioner", "wsl --list --verbose", "Installerade Linux-distributioner i WSL och deras status."),

        // ================= Windows-inställningar =================
        L("winupdate", "Windows Update", "ms-settings:windowsupdate", "", "Sök efter och installera uppdateringar.", "Windows-inställningar"),
        L("appsfeatures", "Installerade appar", "ms-settings:appsfeatures", "", "Avinstallera och hantera appar.", "Windows-inställningar"),
        L("startupapps", "Autostartappar", "ms-settings:startupapps", "", "Välj vilka appar som startar med Windows.", "Windows-inställningar"),
        L("defaultapps", "Standardappar", "ms-settings:defaultapps", "", "Välj vilket program som öppnar vilken filtyp.", "Windows-inställningar"),
        L("storage", "Lagring", "ms-settings:storagesense", "", "Se vad som tar plats och slå på Lagringsinsikt.", "Windows-inställningar"),
        L("display", "Skärm", "ms-settings:display", "", "Upplösning, skalning och flera skärmar.", "Windows-inställningar"),
        L("sound", "Ljudinställningar", "ms-settings:sound", "", "In- och utenheter.", "Windows-inställningar"),
        L("bluetooth", "Bluetooth och enheter", "ms-settings:bluetooth", "", "Para ihop Bluetooth-enheter.", "Windows-inställningar"),
        L("wifi", "Wi-Fi", "ms-settings:network-wifi", "", "Wi-Fi-inställningar och kända nätverk.", "Windows-inställningar"),
        L("networkstatus", "Nätverksstatus", "ms-settings:network-status", "", "Nätverksöversikt och nätverksåterställning.", "Windows-inställningar"),
        L("vpn", "VPN", "ms-settings:network-vpn", "", "Windows inbyggda VPN-anslutningar.", "Windows-inställningar"),
        L("defender", "Windows-säkerhet", "windowsdefender:", "", "Virusskydd, brandvägg och enhetssäkerhet.", "Windows-inställningar"),
        L("privacy", "Sekretess", "ms-settings:privacy", "", "Behörigheter för kamera, mikrofon, plats m.m.", "Windows-inställningar"),
        L("developers", "För utvecklare", "ms-settings:developers", "", "Utvecklarläge, sudo och terminalinställningar.", "Windows-inställningar"),
        L("activation", "Aktivering", "ms-settings:activation", "", "Windows-aktivering och byte av produktnyckel.", "Windows-inställningar"),
        L("backup", "Windows Backup", "ms-settings:backup", "", "Säkerhetskopiering till OneDrive.", "Windows-inställningar"),
        L("about", "Om datorn", "ms-settings:about", "", "Datornamn, Windows-utgåva och specifikationer.", "Windows-inställningar"),

        // ================= Mappar =================
        F("startup", "Autostart (användare)", "shell:startup", "Genvägar här startar när du loggar in."),
        F("commonstartup", "Autostart (alla användare)", "shell:common startup", "Startar för alla som loggar in på datorn."),
        F("appdata", "AppData\\Roaming", "%APPDATA%", "Programinställningar som följer användaren."),
        F("localappdata", "AppData\\Local", "%LOCALAPPDATA%", "Lokala programdata och cache."),
        F("temp", "Temp", "%TEMP%", "Temporära filer – kan oftast tömmas."),
        F("wintemp", "Windows Temp", "%WINDIR%\\Temp", "Systemets temporära filer."),
        F("sendto", "Skicka till", "shell:sendto", "Lägg till egna mål i högerklicksmenyn Skicka till."),
        F("downloads", "Hämtade filer", "shell:downloads", "Mappen Hämtade filer."),
        F("recent", "Senaste filer", "shell:recent", "Genvägar till nyligen öppnade filer."),
        F("appsfolder", "Alla appar", "shell:AppsFolder", "Alla installerade appar, även Store-appar – går att skapa genvägar."),
        F("fontsfolder", "Teckensnittsmappen", "shell:fonts", "Installerade teckensnitt."),
        F("hostsfolder", "Mappen etc (hosts)", "%WINDIR%\\System32\\drivers\\etc", "Mappen där hosts-filen ligger."),
        L("hostsedit", "Redigera hosts-filen", "notepad.exe", "%WINDIR%\\System32\\drivers\\etc\\hosts", "Öppnar hosts-filen i Anteckningar som administratör.", "Mappar", admin: true),
        F("programdata", "ProgramData", "%PROGRAMDATA%", "Delade programdata för alla användare."),
        F("programfiles", "Program Files", "%ProgramFiles%", "Installerade 64-bitarsprogram.")
    ];
}
