/*
 * Fluent contract for a file operation on one device: Reset and the With methods configure it,
 * each returning the interface for chaining, and Execute runs it.
 */
using PrintSet6.Data.Object.File;

namespace PrintSet6.File.Operation.Interface;

public interface IDataFileOperation
{
    IDataFileOperation Reset();
    IDataFileOperation WithDeviceId(Guid deviceId);
    IDataFileOperation WithNetworkInfo(FileNetworkConnectionInfo info);
    IDataFileOperation WithUsbInfo(FileUsbConnectionInfo info);
    IDataFileOperation WithSerialInfo(FileSerialConnectionInfo info);
    void Execute();
    void WriteFetchPrinterData(bool isRequired);
}
