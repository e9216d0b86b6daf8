/*
 * Fluent contract: choose a device, then Fill returns its PrintSet.
 */
using PrintSet6.Data.Object.Xml;

namespace PrintSet6.File.Operation.Interface;

public interface IFillXmlData
{
    IFillXmlData WithDeviceId(Guid deviceId);
    PrintSet Fill();
}
