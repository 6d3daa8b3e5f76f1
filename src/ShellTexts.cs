/*
 * Builds the shell's user-facing strings in English, Italian or Chinese, splicing the given app
 * name into the titles, labels and permission hints. The language comes from the current UI
 * culture's two-letter code: Italian and Chinese get their own set, and every other code gets
 * English. For uses the current UI language, while In lets a caller choose one. Each call builds a
 * new record, and two of its entries are functions so a path or file name can be filled in later.
 */
using System.Globalization;

namespace Lordador.NativeShell;

public record ShellTexts
{
    /// <summary>
    /// Holds the code of the set actually built, so In("fr", ...) yields "en" here rather than the
    /// code that was asked for.
    /// </summary>
    public string Language { get; init; }
    public string OfflineTitle { get; init; }
    public string OfflineBody { get; init; }
    public string Retry { get; init; }
    public string Open { get; init; }
    public string Quit { get; init; }
    public string OpenAction { get; init; }
    public string UpdateReadyTitle { get; init; }
    public string UpdateReadyBody { get; init; }
    public string UpdateAvailableTitle { get; init; }
    public string UpdateAvailableBody { get; init; }
    public string ChannelName { get; init; }
    public string Share { get; init; }
    public string ChooseFile { get; init; }
    public string CameraBlocked { get; init; }
    public string MicrophoneBlocked { get; init; }
    public string StorageBlocked { get; init; }
    /// <summary>
    /// Saved and Downloading take their value when the message is shown, because the path or file
    /// name is not known when the texts are built; for example, English Saved("a.pdf") gives "Saved
    /// to a.pdf".
    /// </summary>
    public Func<string, string> Saved { get; init; }
    public Func<string, string> Downloading { get; init; }

    /// <summary>
    /// Read again on every access, so a change to CurrentUICulture while the app runs shows up in
    /// later calls to For. Any other two-letter name, including the invariant culture's, falls
    /// through to en.
    /// </summary>
    public static string CurrentLanguage =>
        CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "it" => "it",
            "zh" => "zh",
            _ => "en",
        };

    public static ShellTexts For(string name) => In(CurrentLanguage, name);

    /// <summary>
    /// Any code besides "it" and "zh", null included, reaches the English default, so an unknown
    /// language never fails here.
    /// </summary>
    public static ShellTexts In(string language, string name) => language switch
    {
        "it" => Italian(name),
        "zh" => Chinese(name),
        _ => English(name),
    };

    /// <summary>
    /// A null name is treated as empty in these concatenations, so OfflineTitle would start with "
    /// cannot be reached".
    /// </summary>
    private static ShellTexts English(string name) => new()
    {
        Language = "en",
        OfflineTitle = name + " cannot be reached",
        OfflineBody = "Check the connection. The app tries again by itself every twenty seconds.",
        Retry = "Try again",
        Open = "Open " + name,
        Quit = "Quit",
        OpenAction = "Open",
        UpdateReadyTitle = "A new version of " + name + " is ready",
        UpdateReadyBody = "Click here to restart and use it now, or it starts the next time you open the app.",
        UpdateAvailableTitle = "A new version of " + name + " is available",
        UpdateAvailableBody = "Tap to get it.",
        ChannelName = "Notifications",
        Share = "Share",
        ChooseFile = "Choose a file",
        CameraBlocked = "To use the camera, allow it for " + name + " in your phone's settings.",
        MicrophoneBlocked = "To use the microphone, allow it for " + name + " in your phone's settings.",
        StorageBlocked = "To save files in Downloads, allow storage for " + name + " in your phone's settings.",
        Saved = path => "Saved to " + path,
        Downloading = file => "Downloading: " + file,
    };

    /// <summary>
    /// The three builders set the same members; a member left out of one of them would stay null
    /// for that language only.
    /// </summary>
    private static ShellTexts Italian(string name) => new()
    {
        Language = "it",
        OfflineTitle = name + " non è raggiungibile",
        OfflineBody = "Controlla la connessione. L'app riprova da sola ogni venti secondi.",
        Retry = "Riprova",
        Open = "Apri " + name,
        Quit = "Esci",
        OpenAction = "Apri",
        UpdateReadyTitle = "È pronta una nuova versione di " + name,
        UpdateReadyBody = "Fai clic qui per riavviare e usarla subito, oppure partirà la prossima volta che apri l'app.",
        UpdateAvailableTitle = "È disponibile una nuova versione di " + name,
        UpdateAvailableBody = "Tocca per scaricarla.",
        ChannelName = "Notifiche",
        Share = "Condividi",
        ChooseFile = "Scegli un file",
        CameraBlocked = "Per usare la fotocamera, consentila a " + name + " nelle impostazioni del telefono.",
        MicrophoneBlocked = "Per usare il microfono, consentilo a " + name + " nelle impostazioni del telefono.",
        StorageBlocked = "Per salvare i file in Download, consenti l'archiviazione a " + name + " nelle impostazioni del telefono.",
        Saved = path => "Salvato in " + path,
        Downloading = file => "Download in corso: " + file,
    };

    private static ShellTexts Chinese(string name) => new()
    {
        Language = "zh",
        OfflineTitle = "无法连接到 " + name,
        OfflineBody = "请检查网络连接。应用每二十秒会自动重试。",
        Retry = "重试",
        Open = "打开 " + name,
        Quit = "退出",
        OpenAction = "打开",
        UpdateReadyTitle = name + " 的新版本已准备就绪",
        UpdateReadyBody = "点击此处立即重启并使用新版本，或在下次打开应用时自动启用。",
        UpdateAvailableTitle = name + " 有新版本可用",
        UpdateAvailableBody = "点按即可下载。",
        ChannelName = "通知",
        Share = "分享",
        ChooseFile = "选择文件",
        CameraBlocked = "如需使用相机，请在手机设置中允许 " + name + " 使用相机。",
        MicrophoneBlocked = "如需使用麦克风，请在手机设置中允许 " + name + " 使用麦克风。",
        StorageBlocked = "如需将文件保存到下载，请在手机设置中允许 " + name + " 使用存储空间。",
        Saved = path => "已保存到 " + path,
        Downloading = file => "正在下载：" + file,
    };
}
