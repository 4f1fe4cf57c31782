/*
 * Per-type contract for building expression trees for shallow and deep copies, with three flags.
 */
using System.Linq.Expressions;

namespace CloneExtensions.ExpressionFactories{
    internal interface IExpressionFactory<T>{
        /// <summary>
        /// Reports whether the deep and shallow expressions differ for T.
        /// </summary>
        bool IsDeepCloneDifferentThanShallow { get; }
        bool AddNullCheck { get; }
        bool VerifyIfAlreadyClonedByReference { get; }
        Expression GetShallowCloneExpression();
        Expression GetDeepCloneExpression();
    }
}
