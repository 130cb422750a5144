/*
 * Event argument types that pair a request with its result, or carry only a result. Both are plain
 * settable holders with no checks.
 */
using System;

namespace SolmeTor.Core.Foundation.Models
{
    public class ResultEventArgs<TRequest, TResult> : EventArgs
        where TRequest: IRequest
        where TResult: IResult
    {
        public TRequest Request
        {
            get;
            set;
        }

        public TResult Result
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves Request and Result at their type defaults, which is null for reference types, so
        /// handlers must allow for either being unset.
        /// </summary>
        public ResultEventArgs() : this(default(TRequest), default(TResult))
        { }

        public ResultEventArgs(TRequest request, TResult result)
        {
            Request = request;
            Result = result;
        }
    }

    public class NoParamResultEventArgs<TResult> : EventArgs
        where TResult: IResult
    {
        public TResult Result
        {
            get;
            set;
        }

        /// <inheritdoc />
        public NoParamResultEventArgs() : base() {}
    }
}
