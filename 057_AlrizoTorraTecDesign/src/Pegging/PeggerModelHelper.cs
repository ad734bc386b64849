/*
 * Helpers that look up, list and add the "Stages" and "Rules" category nodes directly under a
 * project's root item, in the project tree that links model entries to tree-view nodes. Lookups
 * resolve a category first and then search inside it, returning null when either step finds
 * nothing. AddStageTemplate builds on GetStageCategoryItem and FindStage, so it depends on the
 * same "Stages" node the lookups use.
 */
using System.Collections.Generic;
using Alrizo.TorraTec.Design;
using System.Linq;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.Task.Execution.Design.Projects;

namespace Alrizo.TorraTec.Design.Pegging
{
    internal static class PeggerModelHelper
    {
        /// <summary>
        /// 在工程项目中寻找阶段定义
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <param name="stageName">阶段定义名称</param>
        /// <returns>工程项目树的查询结果</returns>
        public static FExtProjectItem FindStage(FExtProjectItem projectItem, string stageName)
        {
            // SingleOrDefault yields null when no root child is named "Stages" and throws when
            // more than one is, so exactly one such node is expected.
            VProjectItem stages = projectItem.RootItem.ChildItems.SingleOrDefault(x => x.Name == "Stages");
            if (stages == null) return null;

            VProjectItem source = stages.FindItem(stageName);

            if (source == null)
                return null;

            // The as cast also returns null when the found item is not an FExtProjectItem, so
            // callers get null both for "not found" and "wrong kind".
            return source as FExtProjectItem;
        }

        /// <summary>
        /// 在工程项目中寻找判定规则定义
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <param name="ruleName">规则名称</param>
        public static FExtProjectItem FindRuleByName(FExtProjectItem projectItem, string ruleName)
        {
            VProjectItem rules = projectItem.RootItem.ChildItems.SingleOrDefault(x => x.Name == "Rules");
            if (rules == null) return null;

            VProjectItem source = rules.FindItem(ruleName);

            if (source == null)
                return null;

            return source as FExtProjectItem;
        }

        /// <summary>
        /// 根据工程项目树的路径寻找项目树节点
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <param name="path">工程项目树节点的路径</param>
        /// <returns>工程项目树的查询结果</returns>
        public static FExtProjectItem FindItem(FExtProjectItem projectItem, string path)
        {
            // The first segment names a rule and each further segment names a child of the
            // previous node; for "A/B/C" the rule A is resolved, then B inside A, then C inside B.
            string[] names = path.Split('/');

            FExtProjectItem source = FindRuleByName(projectItem, names[0]);

            if (source == null) return null;

            for (int i = 1; i < names.Length; ++i)
            {
                var name = names[i];

                var item = source.FindItem(name);
                // One missing segment makes the whole lookup return null rather than the deepest
                // match found so far.
                if (item == null)
                {
                    source = null;
                    break;
                }

                source = item as FExtProjectItem;
                if (i == names.Length - 1) break;
            }

            return source;
        }

        /// <summary>
        /// 返回阶段定义模板的清单
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <returns>阶段定义模板的清单</returns>
        public static List<FENode> GetStageTemplates(FCustomProjectItem projectItem)
        {
            List<FENode> stageTemplates = new List<FENode>();
            var stagesItem = projectItem.RootItem.ChildItems.SingleOrDefault(x => x.Name == "Stages");

            // Without a "Stages" node, or with one that has no children, the result is an empty
            // list, not null.
            if (stagesItem != null && stagesItem.HasChildItems)
            {
                foreach (var item in stagesItem.ChildItems)
                {
                    // Each child's entry is added in the order of the child items.
                    stageTemplates.Add((item as FCustomProjectItem).Entry as PegStageInstance);
                }
            }
            return stageTemplates;
        }

        /// <summary>
        /// 获取阶段定义的分类节点（工程项目）
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <returns>阶段定义的分类节点</returns>
        public static FCustomProjectItem GetStageCategoryItem(FCustomProjectItem projectItem)
        {
            VProjectItem stagesItem = projectItem.RootItem.ChildItems.SingleOrDefault(x => x.Name == "Stages");
            if (stagesItem != null)
            {
                return stagesItem as FCustomProjectItem;
            }
            return null;
        }

        /// <summary>
        /// 在工程项目中添加阶段定义
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <param name="stageName">阶段名称</param>
        /// <param name="referenceStageName">参考阶段定义</param>
        /// <returns>工程项目添加阶段定义的执行结果</returns>
        public static bool AddStageTemplate(FCustomProjectItem projectItem, string stageName, string referenceStageName)
        {
            FCustomProjectItem stagesItem = GetStageCategoryItem(projectItem);
            // False is returned only when the project has no "Stages" category; every other path
            // returns true.
            if (stagesItem == null) return false;
           
            PegStageInstance stageInstance = new PegStageInstance(stageName);

            // The category's children are ensured before the new instance is added to its entry,
            // and the new instance is then wrapped in its own project item so the model entry and
            // the project tree both gain the stage.
            stagesItem.EnsureChildren(true);
            stagesItem.Entry.AddChild(stageInstance, true);
            FCustomProjectItem stageProjectItem = new FCustomProjectItem(stageInstance);
            stagesItem.AddChildItem(stageProjectItem);

            // A null or empty reference name skips the lookup, and a reference that cannot be
            // found also leaves the new stage with no copied children.
            FExtProjectItem source = string.IsNullOrEmpty(referenceStageName) ? null : FindStage(projectItem, referenceStageName);
            if (source != null)
            {
                // 复制用户指定的参考阶段定义的子项
                foreach (var child in source.Entry.Children)
                {
                    // Each child of the reference stage is copied, so the two stages do not share
                    // their child objects.
                    stageProjectItem.Entry.AddChild(child.Clone(), true);
                }
            }

            // 添加相应的节点到树控件中
            var treeNode = stageProjectItem.CreateTreeNode();
            // The tree node is created only after any reference children have been copied into the
            // new stage.
            stagesItem.ItemNode.AddNewNode(treeNode);

            // The new stage's project item is marked as changed.
            stageProjectItem.SetDirty();
            return true;
        }

        /// <summary>
        /// 返回预定义规则的清单
        /// </summary>
        /// <param name="projectItem">工程项目</param>
        /// <returns>预定义规则的清单</returns>
        public static IList<string> GetPredefinedRules(FCustomProjectItem projectItem)
        {
            VProjectItem rulesItem = projectItem.RootItem.ChildItems.SingleOrDefault(x => x.Name == "Rules");
            // A project with no "Rules" category gets an empty list, not null.
            if (rulesItem == null) return new List<string>();

            // Only the names of rule items whose entry is a PredefinedPegRule are returned, in the
            // order of the child items.
            var results = rulesItem.ChildItems.Where(x => (x as FCustomProjectItem).Entry is PredefinedPegRule)
                .Select(x => x.Name).ToList();

            return results;
        }

        public static IList<string> GetUserRules(FCustomProjectItem projectItem)
        {
            VProjectItem rulesItem = projectItem.RootItem.ChildItems.SingleOrDefault(x => x.Name == "Rules");
            if (rulesItem == null) return new List<string>();

            // Same lookup as GetPredefinedRules, but it keeps the items whose entry is a
            // PegRuleInstance.
            var results = rulesItem.ChildItems.Where(x => (x as FCustomProjectItem).Entry is PegRuleInstance)
                .Select(x => x.Name).ToList();

            return results;
        }
    }
}
