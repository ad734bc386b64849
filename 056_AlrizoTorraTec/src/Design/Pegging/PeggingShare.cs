using Alrizo.TorraTec.DataModel;
using Alrizo.TorraTec.Pegging;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;
using System.Collections.Generic;

namespace Alrizo.TorraTec.Design.Pegging
{
    /// <summary>
    /// Kind of pegging area.
    /// </summary>
    public enum FPeggerAreaType
    {
        Normal,
        Stock,
    }

    /// <summary>
    /// Roles of user functions in a pegger; the later groups are alignment keys, flow hooks and the flow
    /// editor's functions.
    /// </summary>
    public enum FPeggerFuncType
    {
        None,
        LastStep,
        PrevStep,
        Merger,
        Splitter,
        Comparer,
        Align,
        SelectResume,
        SelectCase,
        TargetComparer,

        GetAlignKey,
        CompareAlignKey,
        CompareAlign,

        OnBeginFlow,
        OnEndFlow,

        // The pegging flow editor's functions: a flow's fixed functions, the rule and decision markers of a
        // process flow and the align and user actions of its tool strip (they have no hook signature).
        InProcessMethod,
        OutProcessMethod,
        PassReason,
        FailReason,
        LogMessage,
        Rule,
        Decision,
        SetAlignAction,
        UserAction,
    }

    public interface IFPeggerFuncHolder
    {
        void TryDeleteMethod(VProject project);
    }

    public interface IFPeggerNode
    {
        /// <summary>
        /// Checks whether a child exists without creating one.
        /// </summary>
        bool ExistSwitch(string name);
        bool ExistSwitchPoint(string name);
        bool ExistStage(string name);
        bool ExistAlign(string name);
        bool ExistFunction(string name);

        /// <summary>
        /// With doCreate true, a missing child is created rather than absent.
        /// </summary>
        FPeggerSwitch GetSwitch(string name, bool doCreate = false);
        FPeggerSwitchPoint GetSwitchPoint(string name, bool doCreate = false);
        FPeggerStage GetStage(string name, string templateName, bool doCreate = false);
        FPeggerFunc GetFunction(string name, bool doCreate = false);
        FPeggerAlign GetAlign(string name, bool doCreate = false);

        void RemoveChildItem(string name);
    }
}
