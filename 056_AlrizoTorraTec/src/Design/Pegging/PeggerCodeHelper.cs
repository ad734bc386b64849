/*
 * Emits CodeDom methods into a target class whose statements, once run, assemble a pegger
 * configuration through builder objects. Build produces a BuildCfg method, and for each model
 * child that has a start area it also produces a per-model method, adds that method to the class
 * and calls it from BuildCfg. Each model method walks its areas depth first and declares one
 * builder variable per area and per node. Counters passed by reference keep those variable names
 * unique within the method. Process nodes also get a block graph: a name-to-successor map is first
 * computed from their children, then AddBlocks emits block, next-link, switch-case and function
 * registrations from it.
 */
using Alrizo.CodeDom;
using Alrizo.TorraTec.Pegging;
using Alrizo.Task.Execution.Design.Extension;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// One instance serves one target class, and all methods share codeClass, fields and thisRef,
    /// so methods and fields added on that class pile up across calls.
    /// </summary>
    internal class PeggerCodeHelper
    {
        private IServiceProvider serviceProvider;
        /// <summary>
        /// Receives each per-model method from Build and is handed to AddCodeField whenever
        /// GetFunctionRef needs a field.
        /// </summary>
        private CodeTypeDeclaration codeClass;
        /// <summary>
        /// Passed with codeClass to AddCodeField on every function reference.
        /// </summary>
        private ISet<string> fields;
        /// <summary>
        /// A single this expression reused as the target of model-method calls and of field
        /// references.
        /// </summary>
        private CodeThisReferenceExpression thisRef = new CodeThisReferenceExpression();

        public PeggerCodeHelper(IServiceProvider serviceProvider, CodeTypeDeclaration codeClass, ISet<string> fields)
        {
            this.serviceProvider = serviceProvider;
            this.codeClass = codeClass;
            this.fields = fields;
        }

        /// <summary>
        /// Returns BuildCfg without adding it to codeClass, so the caller places it; only the
        /// per-model methods are added here. With no model children, the emitted body just declares
        /// cfg and returns cfg.Build().
        /// </summary>
        public CodeMemberMethod Build(FCustomEntry entry)
        {
            var func = new CodeMemberMethod()
            {
                Name = "BuildCfg",
                Attributes = MemberAttributes.Private,
                ReturnType = Define.Type(typeof(IPeggerCfg2))
            };
            func.Summary("Pegger Configuration");

            // The VariableCreation call below declares the local under this same name, so later
            // references to cfg resolve.
            var refCfg = new CodeVariableReferenceExpression("cfg");

            func.Statements.VariableCreation(typeof(PeggerCfgBuilder2), refCfg.VariableName);

            // One AddModel method reference, targeted at cfg, is built once and reused for every
            // AddModel statement.
            var refAddModel = Define.Invoke(typeof(PeggerCfgBuilder2).GetMethod(nameof(PeggerCfgBuilder2.AddModel))!);
            refAddModel.TargetObject = refCfg;

            foreach (var model in entry.Children.OfType<FPeggerModel>())
            {
                // A model whose Start is null yields null and is left out entirely: no method is
                // added and no AddModel call is emitted.
                var modelFunc = BuildModel(model);
                if (modelFunc != null)
                {
                    codeClass.AddMethod(modelFunc);
                    // Emits cfg.AddModel(this.Build<name>(), isActive), where IsActive is baked in
                    // as a constant at generation time.
                    func.Statements.Invoke(refAddModel, new CodeMethodInvokeExpression(thisRef, modelFunc.Name), new CodePrimitiveExpression(model.IsActive));
                }
            }

            func.Statements.Return(new CodeMethodInvokeExpression(refCfg, nameof(PeggerCfgBuilder2.Build)));

            return func;
        }

        /// <summary>
        /// The method is named Build plus the identifier-safe form of model.Name, and that same
        /// identifier also names the local builder variable. The raw name goes to the builder
        /// constructor.
        /// </summary>
        private CodeMemberMethod? BuildModel(FPeggerModel model)
        {
            if (model.Start == null)
                return null;

            var modelName = CodeDomHelper.ConvertToValidIdentifier(model.Name);
            var modelFuncName = "Build" + modelName;

            var func = new CodeMemberMethod()
            {
                Name = modelFuncName,
                Attributes = MemberAttributes.Private,
                ReturnType = Define.Type(typeof(IPeggerModel2))
            };
            func.Summary($"{model.Name}'s Pegger Model");

            var refModel = new CodeVariableReferenceExpression(modelName);

            func.Statements.VariableCreation(typeof(PeggerModelBuilder2), refModel.VariableName, new CodePrimitiveExpression(model.Name));

            var refSetStart = Define.Invoke(typeof(PeggerModelBuilder2).GetMethod(nameof(PeggerModelBuilder2.SetStart))!);
            refSetStart.TargetObject = refModel;

            // an and nn count areas and nodes over the whole recursive walk of this model, so
            // area0, area1… and node0, node1… never repeat inside one method. They restart at zero
            // for each model because each model gets its own method.
            int an = 0, nn = 0;
            // The start area is built first, so it takes the name area0 and is the only area whose
            // constructor flag is true.
            var refArea0 = BuildArea(func, model.Start, ref an, ref nn);

            // SetStart is emitted only after the whole area tree, so every area variable is
            // already declared.
            func.Statements.Invoke(refSetStart, refArea0);

            func.Statements.Return(new CodeMethodInvokeExpression(refModel, nameof(PeggerModelBuilder2.Build)));

            return func;
        }

        /// <summary>
        /// Declares area&lt;an&gt;, emits AddNode for each node in order, and then recurses into
        /// following areas depth first. It returns the variable for the caller to link. Each child
        /// area's statements come before the AddNext that uses them, so no variable is referenced
        /// before its declaration.
        /// </summary>
        private CodeVariableReferenceExpression BuildArea(CodeMemberMethod func, FPeggerArea area, ref int an, ref int nn)
        {
            var refVarArea = new CodeVariableReferenceExpression("area" + an++);

            // an has already been incremented here, so an == 1 holds only for the first area built
            // in this method. For example, area0 gets true and area1 gets false.
            func.Statements.VariableCreation(typeof(PeggerAreaBuilder2), refVarArea.VariableName, new CodePrimitiveExpression(area.Name), new CodePrimitiveExpression(an == 1));

            var refAddNode = Define.Invoke(typeof(PeggerAreaBuilder2).GetMethod(nameof(PeggerAreaBuilder2.AddNode))!);
            refAddNode.TargetObject = refVarArea;

            var refAddNext = Define.Invoke(typeof(PeggerAreaBuilder2).GetMethod(nameof(PeggerAreaBuilder2.AddNext))!);
            refAddNext.TargetObject = refVarArea;

            foreach (var node in area.Nodes)
            {
                // nn++ passes the current count and advances the shared counter, so nodes are
                // numbered in emission order across all areas.
                var varNode = BuildNode(func, node, nn++);
                func.Statements.Invoke(refAddNode, varNode);
            }

            foreach (var area1 in area.Nexts)
            {
                // A following area is built and linked only from the area for which IsLastPrev
                // returns true. From any other predecessor, no AddNext is emitted for it.
                if (area1.IsLastPrev(area))
                {
                    var varArea1 = BuildArea(func, area1, ref an, ref nn);
                    func.Statements.Invoke(refAddNext, varArea1);
                }
            }

            return refVarArea;
        }

        private CodeVariableReferenceExpression BuildNode(CodeMemberMethod func, FPeggerNode node, int nn)
        {
            // IsProcessFlow chooses between a block-graph node and a stage-list node; both name
            // their builder variable node<nn>.
            if (node.IsProcessFlow)
            {
                return BuildProcessNode(func, node, nn);
            }
            else
            {
                return BuildNormalNode(func, node, nn);
            }
        }

        /// <summary>
        /// Emits a PeggerNormalNodeBuilder, optional begin and end flow handlers, and a list of
        /// stage template names in the order of node.Stages.
        /// </summary>
        private CodeVariableReferenceExpression BuildNormalNode(CodeMemberMethod func, FPeggerNode node, int nn)
        {
            var varNode = new CodeVariableReferenceExpression("node" + nn);
            var nodeType = typeof(PeggerNormalNodeBuilder);
            func.Statements.VariableCreation(nodeType, varNode.VariableName, new CodePrimitiveExpression(node.Name));

            // Only the first fixed function of each type is used. A match whose Code is null is
            // skipped, just like no match.
            var beginFlowFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.OnBeginFlow);
            var endFlowFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.OnEndFlow);

            if (beginFlowFunc != null && beginFlowFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerNormalNodeBuilder.SetOnBeginFlowFunction)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(beginFlowFunc));
            }
            if (endFlowFunc != null && endFlowFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerNormalNodeBuilder.SetOnEndFlowFunction)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(endFlowFunc));
            }

            // The stage list name carries the node number as well, so several normal nodes in one
            // method get distinct stgs variables.
            var stagesVarName = "stgs" + nn;
            var varStages = new CodeVariableReferenceExpression(stagesVarName);
            func.Statements.VariableCreation(typeof(List<string>), stagesVarName);

            var refAdd = Define.Invoke(typeof(List<string>).GetMethod(nameof(List<string>.Add)));
            refAdd.TargetObject = varStages;

            foreach (var stage in node.Stages)
            {
                func.Statements.Invoke(refAdd, new CodePrimitiveExpression(stage.StageTemplateName));
            }

            // SetStages is emitted even when node.Stages is empty, in which case it passes an
            // empty list.
            var refSetStages = Define.Invoke(typeof(PeggerNormalNodeBuilder).GetMethod(nameof(PeggerNormalNodeBuilder.SetStages)));
            refSetStages.TargetObject = varNode;
            func.Statements.Invoke(refSetStages, varStages);

            return varNode;
        }

        /// <summary>
        /// Returns the name of the first child that counts as a block. Switch points are skipped,
        /// and functions are skipped unless they are Splitter or Align. Returns null when no such
        /// child exists, which AddBlocks treats as an empty case.
        /// </summary>
        private string GetFirstBlock(FENode node)
        {
            foreach (var child in node.Children)
            {
                if (child is FPeggerSwitchPoint) continue;

                if (child is FPeggerFunc func && (func.FuncType != FPeggerFuncType.Splitter && func.FuncType != FPeggerFuncType.Align))
                    continue;

                return child.Name;
            }

            return null;
        }

        /// <summary>
        /// Builds one flat successor map over the node's children and every nested switch case,
        /// keyed by block name plus caseName@ entries.
        /// </summary>
        private Dictionary<string, FENode> GetNextBlocks(FPeggerNode node)
        {
            var ret = new Dictionary<string, FENode>();
            GetNextBlocks(node.Children, ret);
            return ret;
        }

        private void GetNextBlocks(IList<FENode> nodes, Dictionary<string, FENode> dict)
        {
            FENode last = null;
            List<FPeggerCaseNode> cns = new List<FPeggerCaseNode>();

            foreach (var child in nodes)
            {
                // Cases write into the same dictionary before the switch itself is linked, so a
                // name reused at another level overwrites the earlier entry.
                if (child is FPeggerSwitch swc)
                {
                    foreach (var switchCase in swc.Cases)
                    {
                        GetNextBlocks(switchCase.Children, dict);
                        cns.Add(switchCase);
                    }
                }

                // A Merger maps back to the child before it and never becomes last, so the chain
                // skips over it. Example: A, M (Merger), B gives M→A and A→B; a Merger first in
                // the list maps to null.
                if (child is FPeggerFunc cFunc && cFunc.FuncType == FPeggerFuncType.Merger)
                {
                    dict[child.Name] = last;
                }
                else
                {
                    // Every other child, including switches, becomes the successor of the previous
                    // one.
                    if (last != null)
                    {
                        dict[last.Name] = child;
                    }
                    last = child;
                }
            }

            // Attach targets are resolved after the loop, so every sibling link at this level is
            // already present. caseName@ then holds whatever follows the case's AttachTo node.
            // Example: case C attached to S, with S→T, gives C@→T; an AttachTo with no entry adds
            // nothing.
            foreach (var switchCase in cns)
            {
                if (string.IsNullOrEmpty(switchCase.AttachTo))
                    continue;

                if (dict.TryGetValue(switchCase.AttachTo, out var target))
                {
                    dict[switchCase.Name + "@"] = target;
                }
            }
        }

        /// <summary>
        /// True for exactly the five function types that BuildProcessNode sets through dedicated
        /// setters.
        /// </summary>
        private bool IsSpecialFunc(FPeggerFunc f)
        {
            return f.FuncType == FPeggerFuncType.CompareAlign || f.FuncType == FPeggerFuncType.Comparer || f.FuncType == FPeggerFuncType.TargetComparer
                || f.FuncType == FPeggerFuncType.OnBeginFlow || f.FuncType == FPeggerFuncType.OnEndFlow;
        }

        /// <summary>
        /// Follows the successor map from name until it reaches a real block. Switch points, and
        /// functions other than Splitter and Align, are stepped over by recursing on their own
        /// names, and a missing entry yields null. Example: with A→SP→F→B, where SP is a switch
        /// point and F an ordinary function, the result for A is B.
        /// </summary>
        private string? GetNextBlock(Dictionary<string, FENode> dict, string name, string? endBlockName)
        {
            if (!dict.TryGetValue(name, out var node))
            {
                return null;
            }

            if (node is FPeggerSwitchPoint)
            {
                return GetNextBlock(dict, node.Name, endBlockName);
            }

            if (node is FPeggerFunc func)
            {
                if (func.FuncType == FPeggerFuncType.PrevStep)
                {
                    // Reaching PrevStep means the chain leaves the node here, so the given end
                    // name is returned instead of the function's name.
                    return endBlockName;
                }
                else if (func.FuncType != FPeggerFuncType.Splitter && func.FuncType != FPeggerFuncType.Align)
                {
                    return GetNextBlock(dict, node.Name, endBlockName);
                }
            }

            return node.Name;
        }

        /// <summary>
        /// Emits a PeggerProcessNodeBuilder with up to five fixed handlers, each set only when
        /// present with Code, and then the block graph of its children.
        /// </summary>
        private CodeVariableReferenceExpression BuildProcessNode(CodeMemberMethod func, FPeggerNode node, int nn)
        {
            var varNode = new CodeVariableReferenceExpression("node" + nn);
            var nodeType = typeof(PeggerProcessNodeBuilder);
            func.Statements.VariableCreation(nodeType, varNode.VariableName, new CodePrimitiveExpression(node.Name));

            var alignFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.CompareAlign);
            var comparerFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.Comparer);
            var targetComparerFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.TargetComparer);
            var beginFlowFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.OnBeginFlow);
            var endFlowFunc = node.FixedFunctions.FirstOrDefault(f => f.FuncType == FPeggerFuncType.OnEndFlow);

            if (alignFunc != null && alignFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerProcessNodeBuilder.SetCompareAlignFunction)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(alignFunc));
            }
            if (comparerFunc != null && comparerFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerProcessNodeBuilder.SetPegPartComparer)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(comparerFunc));
            }
            if (targetComparerFunc != null && targetComparerFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerProcessNodeBuilder.SetPegTargetComparer)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(targetComparerFunc));
            }
            if (beginFlowFunc != null && beginFlowFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerProcessNodeBuilder.SetOnBeginFlowFunction)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(beginFlowFunc));
            }
            if (endFlowFunc != null && endFlowFunc.Code != null)
            {
                var setFunction = Define.Invoke(nodeType.GetMethod(nameof(PeggerProcessNodeBuilder.SetOnEndFlowFunction)));
                setFunction.TargetObject = varNode;
                func.Statements.Invoke(setFunction, GetFunctionRef(endFlowFunc));
            }

            // The map must cover the whole subtree before AddBlocks runs, because case ends and
            // empty cases look up caseName@ entries and AttachTo successors from any level.
            var nexts = GetNextBlocks(node);

            AddBlocks(varNode, func, node.Children, nexts);

            return varNode;
        }

        /// <summary>
        /// Emits registrations for one sibling list and recurses into switch cases. It returns the
        /// last splitter or block registered at this level, or null when the list holds only other
        /// functions and switch points. Functions that are not blocks are registered under the name
        /// of the block they lead into.
        /// </summary>
        private FENode? AddBlocks(CodeVariableReferenceExpression nodeRef, CodeMemberMethod func, IList<FENode> nodes, Dictionary<string, FENode> nexts)
        {
            var types = typeof(PeggerProcessNodeBuilder);
            var refAddFunc = Define.Invoke(types.GetMethod(nameof(PeggerProcessNodeBuilder.AddFunction)));
            refAddFunc.TargetObject = nodeRef;
            var refAddBlock = Define.Invoke(types.GetMethod(nameof(PeggerProcessNodeBuilder.AddBlock)));
            refAddBlock.TargetObject = nodeRef;

            var refAddNext = Define.Invoke(types.GetMethod(nameof(PeggerProcessNodeBuilder.AddNextBlockMap)));
            refAddNext.TargetObject = nodeRef;

            var refAddCase = Define.Invoke(types.GetMethod(nameof(PeggerProcessNodeBuilder.AddSwitchCase)));
            refAddCase.TargetObject = nodeRef;

            // Pseudo block names for the node's entry and exit; GetNextBlock turns any PrevStep it
            // meets into @E.
            var pseudoEnd = "@E";
            var pseudoStart = "@S";

            FENode lastNode = null;

            foreach (var child in nodes)
            {
                if (child is FPeggerFunc cFunc)
                {
                    var name = cFunc.Name;
                    // A Splitter is the only function that is also a block. It is registered both
                    // as a function and as a SPLIT block under its own name, then linked onward.
                    if (cFunc.FuncType == FPeggerFuncType.Splitter)
                    {
                        func.Statements.Invoke(refAddFunc, new CodePrimitiveExpression(name), new CodeCastExpression(cFunc.GetInterfaceDelegator(), GetFunctionRef(cFunc)));
                        func.Statements.Invoke(refAddBlock, new CodePrimitiveExpression(name), new CodePrimitiveExpression(name), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(BlockType)), BlockType.SPLIT.ToString()));

                        var nextSplit = GetNextBlock(nexts, name, pseudoEnd);
                        if (!string.IsNullOrEmpty(nextSplit))
                        {
                            func.Statements.Invoke(refAddNext, new CodePrimitiveExpression(name), new CodePrimitiveExpression(nextSplit));
                        }

                        lastNode = cFunc;
                    }
                    else
                    {

                        string nextName = null;
                        // LastStep adds the START pseudo block @S and links it to the block after
                        // the LastStep function. That link is emitted even when no successor is
                        // found, in which case it passes null.
                        if (cFunc.FuncType == FPeggerFuncType.LastStep)
                        {
                            nextName = pseudoStart;
                            func.Statements.Invoke(refAddBlock, new CodePrimitiveExpression(nextName), new CodePrimitiveExpression(nextName), Define.GetEnumValueExpression(BlockType.START, true));
                            func.Statements.Invoke(refAddNext, new CodePrimitiveExpression(nextName), new CodePrimitiveExpression(GetNextBlock(nexts, name, pseudoEnd)));
                        }
                        else if (cFunc.FuncType == FPeggerFuncType.PrevStep)
                        {
                            // PrevStep adds the END pseudo block @E, which gets no outgoing link.
                            nextName = pseudoEnd;
                            func.Statements.Invoke(refAddBlock, new CodePrimitiveExpression(nextName), new CodePrimitiveExpression(nextName), Define.GetEnumValueExpression(BlockType.END, true));
                        }
                        else
                        {
                            // Any other function leads into the next real block after it, which
                            // can be null when nothing follows.
                            nextName = GetNextBlock(nexts, name, pseudoEnd);
                        }

                        // Only functions with CanUnbind are registered, keyed by the block they
                        // precede, so LastStep goes under @S and PrevStep under @E. The method
                        // reference is cast to the delegate type that GetInterfaceDelegator
                        // supplies. lastNode is left unchanged here.
                        if (cFunc.CanUnbind)
                        {
                            func.Statements.Invoke(refAddFunc, new CodePrimitiveExpression(nextName), new CodeCastExpression(cFunc.GetInterfaceDelegator(), GetFunctionRef(cFunc)));
                        }
                    }
                }
                else if (child is FPeggerSwitchPoint)
                {
                    continue;
                }
                else
                {
                    // The remaining children are blocks. Switches and aligns are typed by class;
                    // everything else is a STAGE and is registered with its stage template name in
                    // place of its own name.
                    var ty = BlockType.STAGE;
                    var method = child.Name;

                    if (child is FPeggerSwitch) ty = BlockType.SWITCH;
                    if (child is FPeggerAlign) ty = BlockType.ALIGN;

                    var nextStep = GetNextBlock(nexts, child.Name, pseudoEnd);

                    if (ty == BlockType.STAGE)
                    {
                        method = (child as FPeggerStage).StageTemplateName;
                    }

                    func.Statements.Invoke(refAddBlock, new CodePrimitiveExpression(child.Name), new CodePrimitiveExpression(method), Define.GetEnumValueExpression(ty, true));
                    if (!string.IsNullOrEmpty(nextStep))
                    {
                        func.Statements.Invoke(refAddNext, new CodePrimitiveExpression(child.Name), new CodePrimitiveExpression(nextStep));
                    }

                    lastNode = child;

                    if (child is FPeggerSwitch swc)
                    {
                        // The switch action is registered under the switch's own name.
                        if (swc.SwitchAction != null)
                        {
                            var aFunc = swc.SwitchAction;
                            func.Statements.Invoke(refAddFunc, new CodePrimitiveExpression(child.Name), new CodeCastExpression(aFunc.GetInterfaceDelegator(), GetFunctionRef(aFunc)));
                        }

                        foreach (var c in swc.Cases)
                        {
                            // A case that has a first block is registered with that block as its
                            // entry, and its children are emitted recursively. The case's last
                            // block then links to caseName@, which is the node after its AttachTo
                            // target.
                            var firstBlock = GetFirstBlock(c);
                            if (firstBlock != null)
                            {
                                func.Statements.Invoke(refAddCase, new CodePrimitiveExpression(child.Name), new CodePrimitiveExpression(c.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(firstBlock));

                                var caseEnd = AddBlocks(nodeRef, func, c.Children, nexts);
                                if (caseEnd != null)
                                {
                                    var nextCaseEnd = GetNextBlock(nexts, c.Name + "@", pseudoEnd);
                                    if (!string.IsNullOrEmpty(nextCaseEnd))
                                    {
                                        func.Statements.Invoke(refAddNext, new CodePrimitiveExpression(caseEnd.Name), new CodePrimitiveExpression(nextCaseEnd));
                                    }
                                }
                            }
                            else
                            {
                                // An empty case enters directly at the block after its AttachTo
                                // target, or at null when AttachTo is empty.
                                firstBlock = string.IsNullOrEmpty(c.AttachTo) ? null : GetNextBlock(nexts, c.AttachTo, pseudoEnd);
                                func.Statements.Invoke(refAddCase, new CodePrimitiveExpression(child.Name), new CodePrimitiveExpression(c.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(firstBlock));
                            }
                        }
                    }
                    else if (child is FPeggerAlign algn)
                    {
                        // Both align key functions are registered under the align's name, get-key
                        // first, and each only when present.
                        FPeggerFunc f = null;
                        if (algn.GetAlignKeyAction != null)
                        {
                            f = algn.GetAlignKeyAction;
                            func.Statements.Invoke(refAddFunc, new CodePrimitiveExpression(algn.Name), new CodeCastExpression(f.GetInterfaceDelegator(), GetFunctionRef(f)));
                        }
                        if (algn.CompareAlignKeyAction != null)
                        {
                            f = algn.CompareAlignKeyAction;
                            func.Statements.Invoke(refAddFunc, new CodePrimitiveExpression(algn.Name), new CodeCastExpression(f.GetInterfaceDelegator(), GetFunctionRef(f)));
                        }
                    }
                }
            }

            return lastNode;
        }

        /// <summary>
        /// Produces this.&lt;field&gt;.&lt;MethodName&gt; as a method reference, with AddCodeField
        /// supplying the field name on codeClass. Every handler and block function reaches the
        /// emitted code through this.
        /// </summary>
        private CodeMethodReferenceExpression GetFunctionRef(FPeggerFunc ff)
        {
            var method = ff.Method;
            var field = method.AddCodeField(codeClass, fields);
            return new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(thisRef, field), method.Name);
        }
    }
}
