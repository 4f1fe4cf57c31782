/*
 * Type-checked handler that returns an expression built from the given original expression.
 */
using System;
using System.Linq.Expressions;

namespace Game.Bussiness{
	internal interface ICloneHandler{
		bool CanHandle(Type type);
		Expression CreateCloneExpression(Expression original);
	}
}
