/*
 * Base visitor for turning filter lambdas into SQL. It folds reads of captured variables into
 * constants by compiling and running them. It keeps each Convert node around its visited operand,
 * so that a rebuilt comparison keeps operands of one type. Its static helpers let derived visitors
 * tell a column access from a plain value. Apart from these overrides it walks the tree
 * depth-first like ExpressionVisitor. LinqToSqlConverter derives from it and also uses bare
 * instances to pre-evaluate operands without writing any SQL text.
 */
using System;
using System.Linq.Expressions;

namespace Torderel.PeldeRel.Shared.Base.Data.Linq
{
    /// <summary>
    /// A base implementation of a LINQ expression visitor. This implementation visits each node in depth-first order and has built-in support for handling
    /// closures. Derived classes just need to focus on the specific LINQ provider logic in question and override whatever methods they are interested in. In
    /// addition, each Visit* method can be overriden to provide node-specific logic with the default implementation (just calling the base implementation)
    /// providing the standard depth-first traversal.
    /// </summary>
    internal class LinqToSqlExpressionVisitor : ExpressionVisitor
    {
        #region ExpressionVisitor overrides

        #region VisitMember

        /// <summary>
        /// Overriden to visit 'member' nodes.
        /// </summary>
        /// <param name="memberNode">Node to visit.</param>
        /// <returns></returns>
        /// <remarks>Helps with handling closure support.</remarks>
        protected override Expression VisitMember(MemberExpression memberNode)
        {
            // A member whose target is a constant reads a captured variable, e.g. the closure
            // field behind a local ruleName. It is replaced by a ConstantExpression with the
            // current value, so IsNullValue can then see a captured null.
            if (memberNode.Expression != null && memberNode.Expression.NodeType == ExpressionType.Constant)
            {
                return Evaluate(memberNode);
            }

            // Members rooted at the query parameter, such as dto.Name, keep the default traversal
            // and stay MemberExpressions.
            return base.VisitMember(memberNode);
        }

        #endregion

        #region VisitUnary

        /// <summary>
        /// Overriden to visit 'unary' nodes.
        /// </summary>
        /// <param name="unaryNode">Unary node to visit.</param>
        /// <returns>The modified node hosted in an Expression pointer.</returns>
        protected override Expression VisitUnary(UnaryExpression unaryNode)
        {
            // hack !!
            if(unaryNode.NodeType == ExpressionType.Convert)
            {
               // The operand is visited and the conversion kept around it, so a comparison such as
               // c.PartnerNumber == partner (int to int?) is rebuilt with operands of one type. A
               // captured null becomes a null constant of the converted type.
               Expression operand = Visit(unaryNode.Operand);
               return IsNullValue(operand) ? Expression.Constant(null, unaryNode.Type) : unaryNode.Update(operand);
            }

            return base.VisitUnary(unaryNode);
        }

        #endregion

        #region VisitConvert

        protected virtual Expression VisitConvert(UnaryExpression convertNode)
        {
            return Visit(convertNode.Operand);
        }

        #endregion

        #endregion

        #region Internal utilities

        #region IsNullValue

        /// <summary>
        /// Checks expression wether it is null.
        /// </summary>
        /// <param name="expression">Expression to check.</param>
        /// <returns>TRUE if expression is NULL.</returns>
        protected static bool IsNullValue(Expression expression)
        {
            // check, if expression is constant of type <null>
            if ((expression.NodeType == ExpressionType.Constant) && (((ConstantExpression) expression).Value == null))
            {
                // Only a literal null constant counts. A member that would evaluate to null is
                // caught only after Evaluate has folded it into a constant, which is why callers
                // visit operands before this test.
                return true;
            }

            return false;
        }

        #endregion

        #region Evaluate

        /// <summary>
        ///   Performs evaluation & replacement of independent sub-trees
        /// </summary>
        /// <param name="expression"> The root of the expression tree. </param>
        /// <returns> A new tree with sub-trees evaluated and replaced. </returns>
        protected static Expression Evaluate(Expression expression)
        {
           if (expression.NodeType == ExpressionType.Constant)
           {
              // A constant already is a value and is returned unchanged.
              return expression;
           }

           // strings are slightly different, we have to take the operand....
           if (expression.NodeType == ExpressionType.Convert)
           {
              var convert = expression as UnaryExpression;
              if(convert == null)
              {
                 return expression;
              }

              // The Convert wrapper is removed and its operand is returned without being
              // evaluated, so the result here need not be a constant.
              return convert.Operand;
           }

           // Any other sub-tree is wrapped in a parameterless lambda, compiled and invoked, so it
           // must not reference the query parameter. E.g. a captured ruleName holding "Admin"
           // becomes Constant("Admin"), and passing expression.Type keeps a null result typed.
           LambdaExpression lambda = Expression.Lambda(expression);
           Delegate fn = lambda.Compile();
           return Expression.Constant(fn.DynamicInvoke(null), expression.Type);
        }

        #endregion

        #region IsMemberAccessOfQueryParameter

        /// <summary>
        /// Is condition member access of query parameter.
        /// </summary>
        /// <param name="expression"> The expression. </param>
        /// <returns> True if query parameter. </returns>
        protected static bool IsMemberAccessOfQueryParameter(Expression expression)
        {
            // null...
            if (expression == null)
            {
                // A null target ends the walk, as for a static member.
                return false;
            }
            // Parameter
            if (expression.NodeType == ExpressionType.Parameter)
            {
                // Reaching the lambda parameter means the whole chain, e.g. dto.Area.Identifier,
                // reads data of the queried record.
                return true;
            }
            // try to get member expression...
            var member = expression as MemberExpression;
            if (member == null)
            {
                // Any other node in the chain, such as a closure constant or a method call, means
                // the value does not come from the record.
                return false;
            }

            // recursion..
            return IsMemberAccessOfQueryParameter(member.Expression);
        }

        #endregion

        #endregion
    }
}
