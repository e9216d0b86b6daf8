using PrintSet6.Data.Object.Enums;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrintSet6.Communication.Operation.Interface
{
    /// <summary>
    /// Operations that can be performed on a connected printer.
    /// </summary>
    public interface IOperation
    {
        /// <summary>
        /// Establishes this instance.
        /// </summary>
        /// <returns></returns>
        Task<bool> EstablishAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets all data.
        /// </summary>
        /// <returns></returns>
        Task<bool> GetAllDataAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the device schema.
        /// </summary>
        /// <returns></returns>
        Task<bool> GetDeviceSchema(CancellationToken cancellationToken, bool skipEnsure = false);

        /// <summary>
        /// Gets the configuration information.
        /// </summary>
        /// <param name="skipCloseConnection">if set to <c>true</c> [skip close connection].</param>
        /// <returns></returns>
        Task<bool> GetConfigInfo(bool skipCloseConnection = false);

        /// <summary>
        /// Gets the system information.
        /// </summary>
        /// <returns></returns>
        Task<bool> GetSystemInfo(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the test labels.
        /// </summary>
        /// <returns></returns>
        Task<bool> GetTestLabels();

        /// <summary>
        /// Gets the files.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="fileInfoType">Type of the file.</param>
        /// <param name="skipEnsure">if set to <c>true</c> [skip ensure].</param>
        /// <returns></returns>
        Task<bool> GetFiles(CancellationToken cancellationToken, FileInfoType fileInfoType, bool skipEnsure = false);

        /// <summary>
        /// Sets the configuration asynchronous.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        Task<bool> SetConfigAsync(StringBuilder query);

        /// <summary>
        /// Starts the test label.
        /// </summary>
        /// <returns></returns>
        Task<int> StartTestLabel();

        /// <summary>
        /// Stops the label.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        Task<bool> StopTestLabel(int number);

        /// <summary>
        /// Prints the label.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        Task<int> PrintTestLabel(int number);

        /// <summary>
        /// Does the factory reset.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        /// <returns></returns>
        Task<bool> FactoryResetAsync(string queryString);

        /// <summary>
        /// Upgrades the FW resource.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns></returns>
        Task<string> UpgradeFWResourceAsync(CancellationToken cancellationToken);

        /// <summary>
        /// UploadFile file to printer.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="pcFileName"></param>
        /// <param name="printerFilePath"></param>
        /// <param name="hardwarePlatform"></param>
        /// <param name="dataPacketSize">The request data packet size of Printer .</param>
        /// <param name="progress"></param>
        /// <param name="canCompleteProgress"></param>
        /// <param name="skipEnsure"></param>
        /// <param name="skipFinally"></param>
        /// <returns></returns>
        Task<bool> UploadFileAsync(CancellationToken cancellationToken, string pcFileName, string printerFilePath, string hardwarePlatform, string dataPacketSize, System.IProgress<int> progress, bool canCompleteProgress = true, bool skipEnsure = false, bool skipFinally = false);

        /// <summary>
        /// Upgrade the Resource on printer.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="resourceName"></param>
        /// <param name="printerFilePath">Prepared file path on printer.</param>
        /// <returns></returns>
        Task<bool> UpgradeResourceOnPrinterAsync(CancellationToken cancellationToken, string resourceName, string printerFilePath);

        /// <summary>
        /// Shells the command.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        /// <param name="timeOutInSeconds">How long to wait for the reply, in seconds.</param>
        /// <returns></returns>
        Task<bool> ShellCommand(string queryString, int timeOutInSeconds = 60);

        /// <summary>
        /// Installs the font file on printer.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fontId">The font identifier.</param>
        /// <returns></returns>
        Task<bool> InstallFontFileOnPrinter(CancellationToken cancellationToken, string fileName, string fontId);

        /// <summary>
        /// Installs the file on printer.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="type">The type.</param>
        /// <param name="skipEnsure">if set to <c>true</c> [skip ensure].</param>
        /// <returns></returns>
        Task<bool> InstallFileOnPrinter(CancellationToken cancellationToken, string fileName, string type, bool skipEnsure = false);

        /// <summary>
        /// Transfers the file.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="printerFilePath">The printer file path.</param>
        /// <param name="localFile">The local file.</param>
        /// <param name="isAlias"></param>
        /// <param name="skipEnsure">if set to <c>true</c> [skip ensure].</param>
        /// <param name="skipClean"></param>
        /// <returns></returns>
        Task<bool> TransferFile(CancellationToken cancellationToken, string printerFilePath, string localFile, bool isAlias = true, bool skipEnsure = false, bool skipClean = false);

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        Task<bool> DeleteFile(CancellationToken cancellationToken, string fileName, string type);

        /// <summary>
        /// Sets the preference.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="systemName">Name of the system.</param>
        /// <returns></returns>
        Task<bool> SetPreference(CancellationToken cancellationToken, string systemName);

        /// <summary>
        /// Sets the localization language.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        Task<bool> SetLocalizationLanguage(CancellationToken cancellationToken, string language);

        /// <summary>
        /// Determines whether this instance is secure.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is secure; otherwise, <c>false</c>.
        /// </returns>
        bool IsSecure();
    }
}
