using PrintSet6.Communication.Channel.Network;
using PrintSet6.Communication.Channel.Serial;
using PrintSet6.Communication.Channel.Usb;
using PrintSet6.Communication.Operation.Interface;
using PrintSet6.Data.Object.Common;
using PrintSet6.Data.Object.Enums;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrintSet6.Communication.Operation.Factory
{
    /// <summary>
    /// Operation factory.
    /// </summary>
    /// <seealso cref="IOperationFactory" />
    public sealed class OperationFactory : IOperationFactory
    {
        /// <summary>
        /// One shared factory per process, created on first use; Lazy makes that creation
        /// thread-safe.
        /// </summary>
        private static readonly Lazy<OperationFactory> lazyInstance = new(valueFactory: () => { return new OperationFactory(); });

        public static OperationFactory Instance => lazyInstance.Value;

        /// <summary>
        /// Operations are cached by the connection info's string form, so two connections that give
        /// the same string share one operation. Concurrent calls may use the dictionary at once.
        /// </summary>
        private readonly ConcurrentDictionary<string, IOperation> _operationContainer = new();

        /// <summary>
        /// Must be set through WithConnectionInfo before GetOperation, or GetOperation throws
        /// NullReferenceException.
        /// </summary>
        private ConnectionInfo _connectionInfo = null;

        private readonly Dictionary<CommunicationType, Func<Task<IOperation>>> _operationFactoryMap;

        private OperationFactory()
        {
            this._operationFactoryMap = new Dictionary<CommunicationType, Func<Task<IOperation>>>
            {
                { CommunicationType.NETWORK, CreateNetworkOperation },
                { CommunicationType.USB, CreateUsbOperation },
                { CommunicationType.SERIAL, CreateSerialOperation }
            };
        }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">Unsupported communication type</exception>
        public async Task<IOperation> GetOperation()
        {
            // Dispatches on the connection type; types not in the map throw
            // InvalidOperationException.
            if (this._operationFactoryMap.TryGetValue(key: _connectionInfo.Type, value: out var createOperationFunc))
            {
                return await createOperationFunc();
            }

            throw new InvalidOperationException(message: "Unsupported communication type");
        }

        /// <summary>
        /// Creates the network operation.
        /// </summary>
        /// <returns></returns>
        private async Task<IOperation> CreateNetworkOperation()
        {
            // The key is taken before connecting: another call may change the connection info
            // while this one awaits.
            var key = this._connectionInfo.ToString();
            if (this._operationContainer.TryGetValue(key: key, value: out var operation))
            {
                // A cached network operation is reused only if its secure setting matches the
                // request; otherwise it is dropped and a new one is made.
                if (this._connectionInfo.NetworkInfo.Secure == operation.IsSecure())
                    return operation;
                this._operationContainer.TryRemove(key: key, value: out _);
            }
            var newOperation = new Operation(channel: new NetworkChannel(connectionInfo: _connectionInfo.NetworkInfo), connectionInfo: _connectionInfo);
            // Only established operations are cached; a failed connect returns null and caches
            // nothing, so the next call tries again. An operation another call cached meanwhile
            // is kept.
            if (await newOperation.EstablishAsync(cancellationToken: default))
            {
                this._operationContainer.TryAdd(key: key, value: newOperation);
                return newOperation;
            }
            return null;
        }

        /// <summary>
        /// Creates the usb operation.
        /// </summary>
        /// <returns></returns>
        private async Task<IOperation> CreateUsbOperation()
        {
            // A cached USB operation is returned without checking that it is still connected.
            var key = this._connectionInfo.ToString();
            if (this._operationContainer.TryGetValue(key: key, value: out var operation))
            {
                return operation;
            }
            var usbOperation = new Operation(channel: new UsbChannel(printerName: this._connectionInfo.UsbInfo.WindowsPrinterName), connectionInfo: _connectionInfo);
            if (await usbOperation.EstablishAsync(cancellationToken: default))
            {
                this._operationContainer.TryAdd(key: key, value: usbOperation);
                return usbOperation;
            }
            return null;
        }

        /// <summary>
        /// Creates the serial operation.
        /// </summary>
        /// <returns></returns>
        private async Task<IOperation> CreateSerialOperation()
        {
            var key = this._connectionInfo.ToString();
            if (this._operationContainer.TryGetValue(key: key, value: out var operation))
            {
                return operation;
            }
            var serialOperation = new Operation(channel: new SerialChannel(connectionInfo: this._connectionInfo.SerialInfo), connectionInfo: this._connectionInfo);
            if (await serialOperation.EstablishAsync(cancellationToken: default))
            {
                // An operation another call cached meanwhile is kept.
                if (!this._operationContainer.ContainsKey(key: key))
                {
                    this._operationContainer.TryAdd(key: key, value: serialOperation);
                }
                return serialOperation;
            }
            return null;
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        /// <returns></returns>
        public IOperationFactory Reset()
        {
            // The cache is kept, so later requests can still reuse established operations.
            this._connectionInfo = null;

            return this;
        }

        /// <summary>
        /// Sets the connection information.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <returns></returns>
        public IOperationFactory WithConnectionInfo(ConnectionInfo connectionInfo)
        {
            this._connectionInfo = connectionInfo;
            return this;
        }
    }
}
