/*
 * Fluent reader for a device's stored configuration: WithDeviceId picks the device, then Fill
 * deserializes the first PrintSet element in that device's deviceData.xml, returning null when it
 * is absent or unreadable.
 */
using log4net;
using PrintSet6.Data.Object.Xml;
using PrintSet6.File.Operation.Interface;

namespace PrintSet6.File.Operation;

public class FillXmlData : IFillXmlData
{
    private readonly ILog _log = LogManager.GetLogger(typeof(FillXmlData));
    private Guid _deviceId;

    public PrintSet Fill()
    {
        try
        {
            // Creates the device folder and an empty data file when missing; exceptions here are
            // logged and rethrown.
            var filePath = FileHelper.GetDeviceDataFilePath(_deviceId);
            return FileHelper.DeserializeFirstElement<PrintSet>(filePath, "PrintSet");
        }
        catch (Exception ex)
        {
            _log.Error(ex);
            throw;
        }
    }


    public IFillXmlData WithDeviceId(Guid deviceId)
    {
        _deviceId = deviceId;
        return this;
    }
}
