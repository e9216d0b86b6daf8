/*
 * Fluent contract: choose a device, then read a parameter's stored value or its schema item by
 * ParamType.
 */
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.File;

namespace PrintSet6.File.Operation.Interface;

public interface IParameterOperation
{
    IParameterOperation WithDeviceId(Guid deviceId);
    FileParameterValue GetPrinterConfigValue(ParamType type);
    FileParameterItem GetParameterItem(ParamType type);
}
