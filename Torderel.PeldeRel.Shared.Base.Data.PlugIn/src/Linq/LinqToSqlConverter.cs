/*
 * Translates filter lambdas over records into SQL WHERE text with named parameters. The static
 * GetWhereClause creates one converter per expression, points its _parameters at the caller's
 * dictionary and visits the tree. VisitBinary writes parenthesized comparisons. VisitMember turns
 * member chains rooted at the lambda parameter into bracketed column names obtained from the
 * data-mapping service. Every captured value, literal or method call is evaluated and written as
 * an @Pn placeholder whose value goes into the dictionary. All converters of one call share that
 * dictionary, so placeholder numbers keep counting across expressions.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.Linq
{
    /// <summary>
    /// Each instance writes into its own _whereClause, so an instance handles one expression at a
    /// time; the static entry point creates a new one per expression.
    /// </summary>
    internal sealed class LinqToSqlConverter : LinqToSqlExpressionVisitor
    {
        #region ...

        /// <summary>
        /// Operators SQL can write directly. The non-short-circuit &amp; and | map to the bitwise
        /// SQL operators, while &amp;&amp; and || map to AND and OR. Operators missing here, such
        /// as Add, make GetBinaryOperator throw.
        /// </summary>
        private readonly Dictionary<ExpressionType, string> _binaryOperatorsMapping = new Dictionary<ExpressionType, string>
                                                                                          {
                                                                                              {ExpressionType.And, "&"},
                                                                                              {ExpressionType.AndAlso, "AND"},
                                                                                              {ExpressionType.Or, "|"},
                                                                                              {ExpressionType.OrElse, "OR"},
                                                                                              {ExpressionType.ExclusiveOr, "^"},
                                                                                              {ExpressionType.Equal, "="},
                                                                                              {ExpressionType.NotEqual, "!="},
                                                                                              {ExpressionType.GreaterThan, ">"},
                                                                                              {ExpressionType.GreaterThanOrEqual, ">="},
                                                                                              {ExpressionType.LessThan, "<"},
                                                                                              {ExpressionType.LessThanOrEqual, "<="}
                                                                                          };

        /// <summary>
        /// Consulted first when one side of a comparison is a null constant, because SQL tests NULL
        /// with IS and IS NOT. Other operators with a null side fall back to the table above, e.g.
        /// &gt; gives "&gt; NULL".
        /// </summary>
        private readonly Dictionary<ExpressionType, string> _binaryOperatorsOperandNullMapping = new Dictionary<ExpressionType, string>
                                                                                                     {
                                                                                                         {ExpressionType.Equal, "IS"},
                                                                                                         {ExpressionType.NotEqual, "IS NOT"}
                                                                                                     };

        private readonly Dictionary<ExpressionType, string> _unaryOperatorsMapping = new Dictionary<ExpressionType, string>
                                                                                         {
                                                                                             {ExpressionType.Not, "NOT"},
                                                                                             {ExpressionType.Convert, ""}
                                                                                         };

        /// <summary>
        /// Text for the expression currently being translated; cleared at the start of the instance
        /// GetWhereClause.
        /// </summary>
        private readonly StringBuilder _whereClause = new StringBuilder();

        /// <summary>
        /// Replaced by the caller's dictionary before each translation, so every value added by
        /// GetConstant lands in that dictionary.
        /// </summary>
        private IDictionary<string, object> _parameters = new Dictionary<string, object>();

        #endregion

        #region Interface

        /// <summary>
        ///   Uses the visitor to produce an SQL WHERE clause from the specified LINQ expressions. If one expression is specified, the expression is translated into
        ///   a WHERE clause. If more than one expression is specified, they are all translated into a WHERE clause, and these WHERE clauses are linked with an AND.
        ///   On top of that Parameters is aggregated.
        /// </summary>
        /// <param name="filterExpressions"> LINQ expression to translate. </param>
        /// <param name="parameters"> Parameters to be converted as well </param>
        /// <returns> An SQL WHERE clause. </returns>
        /// <remarks>
        ///   <para> Below is shown how the method is used and which WHERE clauses are built from the filter expressions. </para>
        ///   <para> Call ...</para>
        ///   <code>
        /// LinqToSqlConverter.GetWhereClause(_parameters, dto =&gt; dto.SpecialRightsRuleName == ruleName);
        /// </code>
        ///   <para>returns</para>
        ///   <em>[SpecialRightsRuleName] = @P0</em>
        ///   <para>and maintains the parameters parameter such that</para>
        ///   <em>parameters["@P0"] = ruleName</em>
        ///   <para>Call ...</para>
        ///   <code>
        /// LinqToSqlConverter.GetWhereClause(_parameters, 
        ///                                   dto =&gt; dto.SpecialRightsRuleName == null, 
        ///                                   dto =&gt; dto.Desc == null);
        /// </code>
        ///   <para>returns</para>
        ///   <em>[SpecialRightsRuleName] IS NULL AND [Desc] IS NULL</em>
        /// </remarks>
        public static string GetWhereClause(ref IDictionary<string, object> parameters, params Expression[] filterExpressions)
        {
           // A null array yields null, not an empty string.
           if (filterExpressions == null)
               return null;

           string whereCondition = string.Empty;
           foreach (Expression expressionFilter in filterExpressions)
           {
              // A fresh converter per expression keeps each clause separate. The shared parameters
              // dictionary makes the second expression continue the numbering, e.g. @P1 after @P0.
              LinqToSqlConverter converter = new LinqToSqlConverter();
              string condition = converter.GetWhereClause(ref parameters, expressionFilter);

              // Non-empty clauses are joined with AND, e.g. dto => dto.Name == n, dto => dto.Desc
              // == null gives "([<column of Name>] = @P0) AND ([<column of Desc>] IS NULL)".
              if (!string.IsNullOrEmpty(condition) && !string.IsNullOrEmpty(whereCondition))
              {
                 whereCondition += " AND " + condition;
              }
              else if (!string.IsNullOrEmpty(condition))
              {
                 // When nothing has accumulated yet, the current clause becomes the text.
                 whereCondition = condition;
              }
           }

           return whereCondition;
        }
        #endregion

        string GetWhereClause(ref IDictionary<string, object> parameters, Expression filterExpression)
        {
            // The ref parameter is never reassigned; the shared dictionary is filled through the
            // reference held in _parameters.
            _whereClause.Clear();
            _parameters = parameters;
            // Visiting a lambda walks its body. The parameter node adds no text, so the output is
            // the translated body alone.
            Visit(filterExpression);
            return _whereClause.ToString();
        }

        #region VisitBinary

        /// <summary>
        ///   Modifies the expression tree by translating binary expressions.
        /// </summary>
        /// <param name="binaryNode"> An expression node representing a binary expression. </param>
        /// <returns> <em>binaryNode</em> </returns>
        /// <remarks>
        /// Below is an example of what happens while some binary nodes node are visited and modified. See also the resulted WHERE like SQL expression.
        ///   <para> LINQ ...</para>
        ///   <code>
        /// dto =&gt; dto.SpecialRightsRuleName == "RuleName"
        /// </code>
        ///   <para>
        /// results in a binary node equalion where it's left operand node is MemberExpression "SpecialRightsRuleName" and it's right operand is a
        /// ConstantExpression "'RuleName'". VisitBinary performs the following actions:
        /// </para>
        ///   <para>&quot;(&quot;</para>
        ///   <para>VisitMember(&quot;SpecialRightsRuleName&quot;) &lt;=&lt; Left Operand Node</para>
        ///   <para>&quot;=&quot;</para>
        ///   <para>VisitConstant(&quot;RuleName&quot;) &lt;=&lt; Right Operand Node</para>
        ///   <para>&quot;)&quot;</para>
        ///   <para>
        /// This leafs to a string "([SpecialRightsRuleName] = @P0)". Please see method LinqToSqlConverter.VisitMember(MemberExpression) wich handles and puts
        /// the right operand on a dictionary ( [key.Value] = [value.Value]) and returns ConstantExpression with a string of the key. Below an example and the
        /// resulting WHERE-like expression:
        /// </para>
        ///   <para>&quot;(&quot;</para>
        /// VisitMember(&quot;RuleName&quot;) &lt;=&lt; Left Operand Node <code>
        /// return Evalutade(memberNode);
        /// // Convert to SQL and add to list of parameters..
        /// _whereClause.Append(GetConstant(constExpression));
        /// return constExpression;    // ==> _whereClause == "@P0";
        /// </code>
        ///   <para>&quot;=&quot;</para>
        /// VisitConstant(&quot;RuleName&quot;) &lt;=&lt; Right Operand Node <code>
        /// _whereClause.Append(GetConstant(constantNode));     // ==> _whereClause == "@P0";
        /// return constantNode;
        /// </code>
        ///   <para>&quot;)&quot;</para>
        /// The WHERE-like expression ... <para>&quot;(@P0)&quot;</para>
        /// </remarks>
        protected override Expression VisitBinary(BinaryExpression binaryNode)
        {
           // Every binary node is parenthesized, which keeps nested && and || grouped. E.g. a.X ==
           // 1 && a.Y == null gives "(([X] = @P0) AND ([Y] IS NULL))", with column names from the
           // mapper.
           _whereClause.Append("(");

           // Bare base visitors fold captured values into constants without writing to
           // _whereClause, only to learn whether a side is null. The original operands are visited
           // again below, so each captured value or method call is evaluated twice.
           Expression leftOperand = new LinqToSqlExpressionVisitor().Visit(binaryNode.Left);
           Expression rightOperand = new LinqToSqlExpressionVisitor().Visit(binaryNode.Right);

           var leftIsNull = IsNullValue(leftOperand);
           var rightIsNull = IsNullValue(rightOperand);

           // E.g. dto.Desc == null maps Equal to IS because one side is null, while dto.Count > 3
           // maps to ">".
           string operatorMapping = GetBinaryOperator(binaryNode.NodeType, leftIsNull || rightIsNull);
           // check, if one of the operands is <null>:
           if (leftIsNull)
           {
              // With a null side only the other operand is written and the null becomes a literal
              // NULL, so no parameter is added. E.g. nullVar == dto.Desc gives "([Desc] IS NULL)".
              Visit(binaryNode.Right);
              _whereClause.Append(" " + operatorMapping + " NULL");
           }
           else if (rightIsNull)
           {
              // Same as above with the null on the right.
              Visit(binaryNode.Left);
              _whereClause.Append(" " + operatorMapping + " NULL");
           }
           else
           {
              // Otherwise both operands are written in source order with the operator between
              // them, e.g. "([Name] = @P0)".
              Visit(binaryNode.Left);
              _whereClause.Append(" " + operatorMapping + " ");
              Visit(binaryNode.Right);
           }

           _whereClause.Append(")");

           // The original node is returned; the translation exists only in _whereClause.
           return binaryNode;
        }

#endregion

        #region VisitUnary

        /// <summary>
        ///   Modifies the expression tree by translating unary expressions.
        /// </summary>
        /// <param name="unaryNode"> An expression node representing a unary expression. </param>
        /// <returns> <em>unaryNode</em> </returns>
        protected override Expression VisitUnary(UnaryExpression unaryNode)
        {
            // An unmapped unary type such as Negate throws here, before anything is appended.
            string mappedOperator = GetUnaryOperator(unaryNode.NodeType);
            _whereClause.Append(" " + mappedOperator + " (");
            // The base implementation visits only the operand of a Convert node and does the
            // default traversal for others. The operand's text lands inside the parentheses, e.g.
            // !(dto.X == 1) gives " NOT (([X] = @P0))".
            var o = base.VisitUnary(unaryNode);
            _whereClause.Append(")");
            return o;
        }

        #endregion

        #region VisitMember

        /// <summary>
        ///   Modifies the expression tree by translating member expressions.
        /// </summary>
        /// <param name="memberNode"> An expression node representing a member expression. </param>
        /// <returns> <em>memberNode</em> </returns>
        /// <remarks>
        /// Below is an example of what happens while some member nodes are visited and modified. See also the resulted WHERE like SQL expression.
        ///   <para> LINQ ...</para>
        ///   <code>
        /// dto =&gt; dto.SpecialRightsRuleName == "RuleName"
        /// </code>
        ///   <para>
        /// results in a binary node equal operator (ExpressionType.Equal) where it's left operand node is MemberExpression "SpecialRightsRuleName" and/or it's
        /// right operand is a ConstantExpression "'RuleName'". Binary node =&lt;lhs, rhs&gt;
        /// </para>
        ///   <para>. Below is an example and the resulting WHERE-like expression:</para>
        /// VisitMember(&quot;SpecialRightsRuleName&quot;) &lt;=&lt; lhs Left Operand Node <code>
        /// AppendColumnName(memberNode);        // ==> _whereClause == "[SpecialRightsRuleName]";
        /// return memberNode;
        /// </code>
        /// VisitMember(&quot;RuleName&quot;) &lt;=&lt; rhs Right Operand Node <code>
        /// var constExpression = Evalutade(memberNode);
        /// // Convert to SQL and add to list of parameters..
        /// _whereClause.Append(GetConstant(constExpression));
        /// return constExpression;    // ==> _whereClause == "@P0";
        /// </code>
        ///   <para>result: _whereClause == "[SpecialRightsRuleName] = @P0"</para>
        ///   <para>and _parameters contains ( "@P0" -> "RuleName")</para>
        /// </remarks>
        protected override Expression VisitMember(MemberExpression memberNode)
        {
            // membernode is access in lamda...
            if (LinqToSqlExpressionVisitor.IsMemberAccessOfQueryParameter(memberNode))
            {
               // closure support - don't visit, we only want to get the name of the member...
               AppendColumnName(memberNode);
               // A member rooted at the query parameter, such as dto.Name or
               // folder.Area.Identifier, has just been written as a column name. It is returned
               // unchanged without visiting its inner members.
               return memberNode;
            }
            else if (memberNode.Expression == null || 
                      memberNode.Expression.NodeType == ExpressionType.Constant ||
                      // so things like this:
                      //   doc =>  doc.DocType == DmsDocumentType.Document.Name
                      // which occurs when we try to filter against a prop of type enum.
                      memberNode.Expression.NodeType == ExpressionType.MemberAccess)
            {
               // must be a closure expression...
               Expression constExpression = Evaluate(memberNode);


               // Static members, closure fields and chains read further from them, such as
               // DmsDocumentType.Document.Name, do not depend on the record. They are evaluated
               // and written as the next placeholder, with their current value stored in the
               // dictionary.
               _whereClause.Append(GetConstant(constExpression));
               // Returning the constant replaces the member in the rebuilt tree; its text has
               // already been written.
               return constExpression;
            }

            // Any other member, such as one read off a method call's result, is left to the base
            // visitor, which visits its target.
            return base.VisitMember(memberNode);
        }

        #endregion

        #region VisitConstant

        /// <summary>
        ///   Modifies the expression tree by translating constant expressions.
        /// </summary>
        /// <param name="constantNode"> An expression node representing a constant expression. </param>
        /// <returns> <em>constantNode</em> </returns>
        protected override Expression VisitConstant(ConstantExpression constantNode)
        {
            // Literals such as "RuleName" in dto.Name == "RuleName" also become placeholders, so
            // values reach the SQL as parameters instead of inside the text.
            _whereClause.Append(GetConstant(constantNode));
            return base.VisitConstant(constantNode);
        }

        #endregion

        #region VisitMethodCall

        /// <summary>
        ///   Modifies the expression tree by translating method call expressions.  The method call must be a closure expression and will be evaluated into a constant
        ///   (the result will be a constant expression).
        /// </summary>
        /// <param name="methodNode"> An expression node representing a method call. </param>
        /// <returns> <em>constExpression</em>, constant expression from evaluated result </returns>
        /// <remarks>
        ///   The LINQ-to-SQL expression ...
        ///   <code>
        /// var dossierStore = new SqlDataModelService &lt; ArchiveConfigurationInfo &gt; ();
        /// dossierStore.Read ( aci =&gt; aci.BelongsToFolderIdentifier == folderIdentifier.Trim () 
        ///                               &amp;&amp; aci.ServiceName == "DossperManager" );
        /// </code>
        ///   results in a method call node (String.Trim) with a member accessor "folderIdentifier" that is evaluated into a constant.
        /// </remarks>
        protected override Expression VisitMethodCall(MethodCallExpression methodNode)
        {
            // I'm not really certain why we are still handling Method Call Expressions here, but the LINQ provider will still
            // throw an exception if its not handled.  If the Method Call is referencing something in a closure, then the method call can safely be
            // evaluated as a closure
            var constExpression = Evaluate(methodNode);
            // The whole call, arguments included, is evaluated here, e.g. folderIdentifier.Trim()
            // becomes a placeholder holding the trimmed string. A call on the query parameter
            // cannot be handled this way, because Evaluate compiles the call without parameters.
            _whereClause.Append(GetConstant(constExpression));
            return constExpression;
        }

        #endregion

        #region Internal utilities

        #region AppendColumnName

        /// <summary>
        /// Appends query property to whereclause string.
        /// </summary>
        /// <param name="memberNode">The memberNode is a query property.</param>
        private void AppendColumnName(MemberExpression memberNode)
        {
           // get data mapper component:
           IDmsDataMappingInfoService dataInfoMapper = DmsServiceProvider.GetService<IDmsDataMappingInfoService>();

           // get column name (first try with parents if available):
           string columnName;
           // Stays null for a direct member such as dto.Name, which selects the plain column
           // lookup below.
           PropertyInfo[] parentChain = null;

           if (memberNode.Expression is MemberExpression)
           {
              // For folder.Area.Identifier the chain is built from folder.Area and holds Area, so
              // the mapper resolves Identifier relative to its parent.
              parentChain = MakeParentChain(memberNode.Expression as MemberExpression);
           }

           if (parentChain == null)
           {
              // A field access reaches the mapper as null, since only a PropertyInfo survives the
              // cast.
              columnName = dataInfoMapper.GetColumnNameForProperty(memberNode.Member as PropertyInfo);
           }
           else
           {
              columnName = dataInfoMapper.GetParentColumnNameForProperty(parentChain, memberNode.Member as PropertyInfo);
           }

           // guard...
           if (!string.IsNullOrEmpty(columnName))
           {
               _whereClause.Append("[" + columnName + "]");
           }
           else
              // throw exception...
           {
               // A member the mapper cannot resolve aborts the whole translation, so no partial
               // clause is returned.
               throw new InvalidFilterCriteriaException("No colum name found for " + memberNode);
           }
        }

        #endregion

        #region GetExpressionOperator (Binary)

        /// <summary>
        ///   Maps the specified expression type to an SQL binary operator.
        /// </summary>
        /// <param name="expressionType"> Expression type to map. </param>
        /// <param name="operandIsNull"> Flag if the operand is null. </param>
        /// <returns> The SQL binary operator for the specified expression type. </returns>
        private string GetBinaryOperator(ExpressionType expressionType, bool operandIsNull)
        {
            // return for operand is null mapping
            if (operandIsNull && _binaryOperatorsOperandNullMapping.ContainsKey(expressionType))
            {
                // The null-aware mapping takes precedence only for = and !=.
                return _binaryOperatorsOperandNullMapping[expressionType];
            }

            if (_binaryOperatorsMapping.ContainsKey(expressionType))
            {
                return _binaryOperatorsMapping[expressionType];
            }

            // Unmapped binary types such as Add or Multiply cannot be translated.
            throw new InvalidOperationException("Unknown operator " + expressionType);
        }

        #endregion

        #region GetExpressionOperator (Unary)

        /// <summary>
        ///   Maps the specified expression type to an SQL unary operator.
        /// </summary>
        /// <param name="expressionType"> Expression type to map. </param>
        /// <returns> The SQL unary operator for the specified expression type. </returns>
        private string GetUnaryOperator(ExpressionType expressionType)
        {
            if (_unaryOperatorsMapping.ContainsKey(expressionType))
            {
                return _unaryOperatorsMapping[expressionType];
            }

            // Only Not and Convert are supported.
            throw new InvalidOperationException("Unknown operator " + expressionType);
        }

        #endregion

        #region GetConstant

        /// <summary>
        /// Converts constant value into string and put its value in list.
        /// </summary>
        /// <param name="expression">Constant value expression.</param>
        /// <returns>string with parameter name.</returns>
        private string GetConstant(Expression expression)
        {
            var value = expression as ConstantExpression;
            if (value != null)
            {
                // Names follow the dictionary size: with two entries present the next key is @P2.
                // A dictionary already holding a non-sequential key such as @P1 at size 1 would
                // make Add throw on the duplicate.
                string key = "@P" + _parameters.Count;
                _parameters.Add(key, value.Value);
                return key;
            }

            // Non-constant input adds no parameter and writes nothing.
            return string.Empty;
        }

        #endregion

        #region MakeParentChain

        /// <summary>
        /// Makes the parent chain
        /// </summary>
        /// <param name="memberNode">The member node.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">memberNode;</exception>
        private PropertyInfo[] MakeParentChain(MemberExpression memberNode)
        {
            // Starting from an empty array means the method never returns null; a chain without
            // property nodes yields an empty array.
            PropertyInfo[] chain = new PropertyInfo[0];

            // guard...
            if (memberNode == null)
            {
                throw new ArgumentNullException("memberNode");
            }

            // start search...
            List<PropertyInfo> assembly = null;

            // Walks inward towards the lambda parameter, so for the target a.B.C of a.B.C.D the
            // chain is [C, B], nearest parent first.
            while(memberNode != null)
            {
               // member is getter or setter of owner...
               PropertyInfo info = memberNode.Member as PropertyInfo;
               // Field accesses in the chain are skipped; only properties are collected.
               if (info != null)
               {
                  if (assembly == null)
                  {
                     assembly = new List<PropertyInfo>();
                  }
                  assembly.Add(info);
               }

               // The walk stops at the first node that is not a member access, normally the lambda
               // parameter.
               memberNode = memberNode.Expression as MemberExpression;
            }

            if (assembly != null)
            {
               chain = assembly.ToArray();
            }

            return chain;
        }

        #endregion

        #endregion
    }
}
