using PrintSet6.Data.Object.Common;
using System.Threading.Tasks;

namespace PrintSet6.Communication.Operation.Interface
{
    /// <summary>
    /// Creates operations for a printer connection.
    /// </summary>
    public interface IOperationFactory
    {
        /// <summary>
        /// Resets this instance.
        /// </summary>
        /// <returns></returns>
        IOperationFactory Reset();

        /// <summary>
        /// Sets the connection information.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <returns></returns>
        IOperationFactory WithConnectionInfo(ConnectionInfo info);

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <returns></returns>
        Task<IOperation> GetOperation();
    }
}
