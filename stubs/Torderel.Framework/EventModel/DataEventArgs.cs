/*
 * Stand-in for the host framework's event arguments that carry one value (Torderel.Framework
 * .EventModel.DataEventArgs).
 */
using System;

namespace Torderel.Framework.EventModel
{
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; }

        public override string ToString()
        {
            return Convert.ToString(Data);
        }
    }
}
