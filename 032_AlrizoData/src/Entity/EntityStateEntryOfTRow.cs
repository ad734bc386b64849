/*
 * Tracks the change state of one tracked entity for an EntityTable. The entry holds the entity
 * reference, its EntityState, a BitArray of modified members indexed by the table's
 * BrowsingMembers ordinals, and a list of the members' original values. A member edit goes through
 * EntityValueChanging and then EntityValueChanged. Changing stores the member name, the old value,
 * a save-original decision and this entry in shared fields on the table, and Changed reads them
 * back. State moves made by AcceptChanges, Delete, RejectChanges, RevertChanges and
 * ChangeState(table, requestedState) report old and new state to the table through
 * table.ChangeState so the table's bookkeeping stays in step. Most operations call ValidateState
 * first, which throws while the entry is Detached.
 */
using Alrizo.ObjectExpressions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alrizo.Data.Entity
{
    /// <summary>
    /// Per-entity change record for a TRow table, holding state, modified-member flags and recorded
    /// original values.
    /// </summary>
    [Serializable]
    internal class EntityStateEntry<TRow> : EntityStateEntry
        where TRow : class
    {
        #region フィールド
        /// <summary>
        /// The tracked object; Reset sets it to null.
        /// </summary>
        private object entity;
        /// <summary>
        /// Backing field for State; the State setter only assigns this field.
        /// </summary>
        private EntityState state;
        /// <summary>
        /// One bit per BrowsingMembers ordinal, created on first use with the table's member count;
        /// null means no member has been flagged.
        /// </summary>
        private BitArray modifiedFields;
        /// <summary>
        /// Pairs of member and pre-edit value, matched by member reference; null until the first
        /// original is recorded. RevertDelete uses its null-ness to pick Unchanged or Modified.
        /// </summary>
        private List<MemberValue> originalValues;
        /// <summary>
        /// While true, EntityValueChanging and EntityValueChanged return at once, so values written
        /// back during a revert are not recorded as new edits.
        /// </summary>
        private bool internalChaning;
        #endregion

        #region ctor
        /// <summary>
        /// No table is notified here; the starting state is only Added or Unchanged, chosen by
        /// isAdded.
        /// </summary>
        internal EntityStateEntry(TRow entity, bool isAdded)
        {
            this.entity = entity;
            this.State = isAdded ? EntityState.Added : EntityState.Unchanged;
        }
        #endregion

        #region Wrapper Entity
        /// <summary>
        /// このEntityStateEntryが追跡しているエンティティを取得します。
        /// </summary>
        public object Entity
        {
            // Throws through ValidateState once the entry is Detached, for example after Reset.
            get
            {
                this.ValidateState();
                return this.entity;
            }
        }
        #endregion

        #region EntityState
        public EntityState State
        {
            get
            {
                return this.state;
            }
            internal set
            {
                this.state = value;
            }
        }

        #region AcceptChanges
        /// <summary>
        /// Added and Modified entries become Unchanged with their bits and originals dropped; a
        /// Deleted entry is reported to the table as going to Detached. The table call comes before
        /// the fields are cleared, so the table sees the entry while State still reports the old
        /// value.
        /// </summary>
        public void AcceptChanges(EntityTable<TRow> table)
        {
            this.ValidateState();
            switch (this.State)
            {
                case EntityState.Unchanged:
                    break;
                case EntityState.Added:
                    table.ChangeState(this, EntityState.Added, EntityState.Unchanged);

                    this.modifiedFields = null;
                    this.originalValues = null;
                    this.state = EntityState.Unchanged;
                    break;
                case EntityState.Deleted:
                    table.ChangeState(this, EntityState.Deleted, EntityState.Detached);
                    break;
                case EntityState.Modified:
                    table.ChangeState(this, EntityState.Modified, EntityState.Unchanged);

                    this.originalValues = null;
                    this.modifiedFields = null;
                    this.state = EntityState.Unchanged;
                    break;
                case EntityState.Detached:
                    break;
                // Combined flag values, like plain Unchanged and Detached, are accepted without
                // any change.
                case EntityState.Detached | EntityState.Unchanged:
                    break;
                case EntityState.Detached | EntityState.Added:
                    break;
                case EntityState.Unchanged | EntityState.Added:
                    break;
                case EntityState.Detached | EntityState.Unchanged | EntityState.Added:
                    break;
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Unchanged and Modified entries become Deleted, and the table is told the previous state.
        /// An Added entry is reported to the table as going to Detached rather than Deleted. Other
        /// states do nothing.
        /// </summary>
        public void Delete(EntityTable<TRow> table)
        {
            this.ValidateState();
            switch (this.State)
            {
                case EntityState.Unchanged:
                    if (this.State != EntityState.Deleted)
                    {
                        table.ChangeState(this, EntityState.Unchanged, EntityState.Deleted);

                        this.state = EntityState.Deleted;
                    }
                    break;
                case EntityState.Detached:
                    break;
                case EntityState.Detached | EntityState.Unchanged:
                    break;
                case EntityState.Added:
                    if (this.State != EntityState.Detached)
                    {
                        table.ChangeState(this, EntityState.Added, EntityState.Detached);
                    }
                    break;
                case EntityState.Modified:
                    if (this.State != EntityState.Deleted)
                    {
                        table.ChangeState(this, EntityState.Modified, EntityState.Deleted);

                        this.state = EntityState.Deleted;
                    }
                    break;
            }
        }
        /// <summary>
        /// The field is set before the table call, so the new-state argument reads the restored
        /// state. Example: an entry with one edited member, then deleted, still holds one original
        /// pair and returns to Modified; with no originals it returns to Unchanged.
        /// </summary>
        internal void RevertDelete(EntityTable<TRow> table)
        {
            if (this.State != EntityState.Deleted)
                return;

            this.state = this.originalValues == null ?
                EntityState.Unchanged : EntityState.Modified;

            table.ChangeState(this, EntityState.Deleted, this.State);
        }
        #endregion

        #region Detatch
        /// <summary>
        /// Reports the current state to the table as moving to Detached; calling this on an entry
        /// that is already Detached throws in ValidateState.
        /// </summary>
        internal void Detach(EntityTable<TRow> table)
        {
            this.ValidateState();

            table.ChangeState(this, this.State, EntityState.Detached);
        }
        #endregion

        #region GetModifiedProperties
        /// <summary>
        /// 状態が Modifiedである場合、
        /// 変更されたプロパティのリストを返却します。
        /// </summary>
        /// <param name="table">Entity Table</param>
        /// <returns>変更されたプロパティのリスト</returns>
        public IEnumerable<string> GetModifiedProperties(EntityTable<TRow> table)
        {
            // This is an iterator, so ValidateState and the checks run only when enumeration
            // starts. Bits map to member ordinals: bits {false, true} yield the name of member 1.
            // Any state other than Modified, or a null bit array, yields nothing.
            this.ValidateState();
            if (EntityState.Modified == this.State && this.modifiedFields != null)
            {
                EntityMemberCollection dataMembers = table.BrowsingMembers;
                for (int i = 0; i < this.modifiedFields.Count; i++)
                {
                    if (this.modifiedFields[i])
                        yield return dataMembers[i].MemberName;
                }
            }
        }
        #endregion

        #region OriginalValue Management

        /// <summary>
        /// Called before a member is written. Originals are saved when the entry is Unchanged, or
        /// when it is Modified with no original yet for this member. That keeps the first pre-edit
        /// value, and later edits do not overwrite it. Added and Deleted entries save none.
        /// </summary>
        internal void EntityValueChanging(EntityTable<TRow> table, string memberName)
        {
            if (this.internalChaning)
                return;

            object entity = this.entity;

            EntityMember member = table.BrowsingMembers[memberName];
            // An unknown member name fails here, before any shared table field is touched.
            if (member == null)
                throw new ArgumentException("memberName");

            table.SaveOriginalValues =
                State == EntityState.Unchanged ||
                State == EntityState.Modified && !this.FindOriginalValue(member);

            object oldvalue = member.GetValue(entity);

            // The three shared fields hand the edit over to EntityValueChanged, which acts only
            // when ChangingEntry is this entry.
            table.ChangingMember = memberName;
            table.ChangingOldValue = oldvalue;
            table.ChangingEntry = this;
        }
        /// <summary>
        /// Example: an Unchanged entry whose member "Name" changes saves the old value, becomes
        /// Modified, flags the bit for "Name", and reports Unchanged to Modified to the table. An
        /// Added entry stays Added, and no bit is set.
        /// </summary>
        internal void EntityValueChanged(EntityTable<TRow> table, string memberName)
        {
            if (this.internalChaning)
                return;

            if (table.ChangingEntry == this)
            {
                if (table.SaveOriginalValues)
                {
                    EntityMember member = table.BrowsingMembers[memberName];
                    object entity = this.Entity;
                    object oldvalue = table.ChangingOldValue;

                    this.AddOriginalValue(member, oldvalue);
                }

                EntityState Oldstate = this.State;

                // State is set to Modified before SetModifiedProperty is called. SetModified
                // inside it then finds Modified and does not notify the table itself, so the table
                // hears of the move once, below.
                if (this.State != EntityState.Added)
                {
                    this.State = EntityState.Modified;
                }

                if (this.State == EntityState.Modified)
                {
                    this.SetModifiedProperty(table, memberName);
                }

                // The table is called only on a real transition; a second edit to an already
                // Modified entry sends nothing.
                if (Oldstate != this.State)
                {
                    table.ChangeState(this, Oldstate, this.State);
                }
            }
        }
        /// <summary>
        /// Appends without a duplicate check; SetOriginalValue removes an existing pair first, and
        /// EntityValueChanging decides whether EntityValueChanged may add one.
        /// </summary>
        private void AddOriginalValue(EntityMember member, object value)
        {
            if (this.originalValues == null)
            {
                this.originalValues = new List<MemberValue>();
            }
            this.originalValues.Add(new MemberValue(member, value));
        }

        private bool FindOriginalValue(EntityMember member)
        {
            object value;
            return this.FindOriginalValue(member, out value);
        }

        /// <summary>
        /// Linear scan by member reference that stops at the first match. The out value is the
        /// MemberValue pair itself, not its stored value, so callers cast it back.
        /// </summary>
        private bool FindOriginalValue(EntityMember member, out object value)
        {
            bool result;

            result = false;
            value = null;
            if (this.originalValues != null)
            {
                foreach (MemberValue mv in this.originalValues)
                {
                    if (object.ReferenceEquals(mv.metadata, member))
                    {
                        result = true;
                        value = mv;
                        break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region Reset
        /// <summary>
        /// Leaves the entry Detached, so every ValidateState-guarded member throws afterwards.
        /// </summary>
        internal void Reset()
        {
            this.entity = null;
            this.originalValues = null;
            this.State = EntityState.Detached;
        }
        #endregion

        #region Set Values
        #region OriginalValue
        /// <summary>
        /// Replaces any recorded original for the member at this ordinal. An Unchanged entry
        /// becomes Modified through the State setter alone, and no modified bit is set here.
        /// </summary>
        internal void SetOriginalValue(EntityTable<TRow> table, int ordinal, object newValue)
        {
            this.ValidateState();

            // Detached was already rejected by ValidateState; this rejects Added.
            if (this.State == EntityState.Added)
            {
                throw new System.InvalidOperationException("This EntityStateEntry does not " +
                        "have original values. Objects in an added or detached state cannot have"
                        + " original values.");
            }

            EntityState oldState = this.State;

            EntityMember member = table.BrowsingMembers[ordinal];
            object oldvalue;

            if (this.FindOriginalValue(member, out oldvalue))
            {
                this.originalValues.Remove((MemberValue)oldvalue);
            }

            this.AddOriginalValue(member, newValue);

            if (oldState == EntityState.Unchanged)
                this.State = EntityState.Modified;
        }
        #endregion

        #region CurrentValue
        /// <summary>
        /// The index from IndexOf is passed on as is; the overload below validates state and writes
        /// to the tracked entity.
        /// </summary>
        internal void SetCurrentValue(EntityTable<TRow> table, string memberName, object newValue)
        {
            int index = table.BrowsingMembers.IndexOf(memberName);

            this.SetCurrentValue(table, index, this.entity, newValue);
        }
        /// <summary>
        /// Writes through the member's setter directly, not through EntityValueChanging or
        /// EntityValueChanged. A null member is skipped without error.
        /// </summary>
        internal void SetCurrentValue(EntityTable<TRow> table, int index,
                object userObject, object newValue)
        {
            this.ValidateState();

            EntityMember member = table.BrowsingMembers[index];
            if (member != null)
            {
                // The getters report null as DBNull.Value, so DBNull.Value is written back as null.
                member.SetValue(userObject, newValue == DBNull.Value ? null : newValue);
            }
        }
        #endregion
        #endregion

        #region Get Values
        #region CurrentValue
        internal object GetCurrentValue(EntityTable<TRow> table, string memberName)
        {
            return this.GetCurrentValue(table, table.BrowsingMembers.IndexOf(memberName));
        }
        /// <summary>
        /// A null member value is reported as DBNull.Value.
        /// </summary>
        internal object GetCurrentValue(EntityTable<TRow> table, int ordinal)
        {
            this.ValidateState();

            object entity = this.entity;
            return table.BrowsingMembers[ordinal].GetValue(entity) ?? DBNull.Value;
        }
        #endregion

        #region OriginalValue
        internal object GetOriginalValue(EntityTable<TRow> table, string memberName)
        {
            return this.GetOriginalValue(table, table.BrowsingMembers.IndexOf(memberName));
        }
        /// <summary>
        /// With no recorded original, the current value is returned, so an unedited member reports
        /// what it holds now; a stored null original becomes DBNull.Value.
        /// </summary>
        internal object GetOriginalValue(EntityTable<TRow> table, int index)
        {
            this.ValidateState();

            object value;
            EntityMember member = table.BrowsingMembers[index];
            if (!this.FindOriginalValue(member, out value))
            {
                return this.GetCurrentValue(table, index);
            }
            else
            {
                return ((MemberValue)value).value ?? DBNull.Value;
            }
        }
        #endregion
        #endregion

        #region SetModified
        /// <summary>
        /// Unchanged moves to Modified and the table is told; Modified stays. For any other state
        /// the check below throws. For example, an Added entry gets InvalidOperationException.
        /// </summary>
        public void SetModified(EntityTable<TRow> table)
        {
            this.ValidateState();
            if (EntityState.Unchanged == this.State)
            {
                this.State = EntityState.Modified;

                table.ChangeState(this, EntityState.Unchanged, this.State);
            }

            if (EntityState.Modified != this.State)
            {
                throw new System.InvalidOperationException(
                    "The state of entity cannot be set modified.");
            }
        }

        /// <summary>
        /// Flags every member and leaves the state as it is; callers set the state first.
        /// </summary>
        internal void SetModifiedAll(EntityTable<TRow> table)
        {
            this.ValidateState();

            if (this.modifiedFields == null)
            {
                this.modifiedFields = new BitArray(table.BrowsingMembers.Count);
            }
            this.modifiedFields.SetAll(true);
        }

        /// <summary>
        /// SetModified runs before the name check, so a state error is raised ahead of a bad name.
        /// </summary>
        public void SetModifiedProperty(EntityTable<TRow> table, string memberName)
        {
            this.SetModified(table);

            if (string.IsNullOrEmpty(memberName))
            {
                throw new ArgumentNullException("memberName");
            }

            int index = table.BrowsingMembers.IndexOf(memberName);

            this.SetModifiedProperty(table, index);
        }
        /// <summary>
        /// Sets one bit only, with no state check or table call; an out-of-range ordinal fails in
        /// the BitArray indexer.
        /// </summary>
        internal void SetModifiedProperty(EntityTable<TRow> table, int ordinal)
        {
            if (this.modifiedFields == null)
            {
                this.modifiedFields = new BitArray(table.BrowsingMembers.Count);
            }
            this.modifiedFields[ordinal] = true;
        }
        #endregion

        #region Reject/Revert
        /// <summary>
        /// A Deleted entry goes back through RevertDelete and a Modified one through RevertChanges;
        /// other states, including combined flags, are left alone.
        /// </summary>
        public void RejectChanges(EntityTable<TRow> table)
        {
            this.ValidateState();

            switch (this.State)
            {
                case EntityState.Unchanged:
                    break;
                case EntityState.Detached:
                    break;
                case EntityState.Detached | EntityState.Unchanged:
                    break;
                case EntityState.Added:
                    this.modifiedFields = null;
                    this.originalValues = null;
                    // Rejecting an Added record discards it as Detached, since it was never stored.
                    table.ChangeState(this, EntityState.Added, EntityState.Detached);
                    break;
                case EntityState.Deleted:

                    this.RevertDelete(table);

                    break;
                case EntityState.Modified:

                    this.RevertChanges(table);

                    break;
                case EntityState.Detached | EntityState.Added:
                    break;
                case EntityState.Unchanged | EntityState.Added:
                    break;
                case EntityState.Detached | EntityState.Unchanged | EntityState.Added:
                    break;
            }
        }

        /// <summary>
        /// Only a Modified entry with recorded originals is reverted; otherwise it returns and
        /// keeps its state.
        /// </summary>
        public void RevertChanges(EntityTable<TRow> table)
        {
            if (this.State != EntityState.Modified)
                return;

            if (this.originalValues == null)
            {
                // no recorded original values
                return;
            }

            // The previous flag is restored in finally, so an outer revert keeps its setting even
            // if a write throws.
            bool changing = this.internalChaning;
            try
            {
                this.internalChaning = true;
                // A Modified record with originals but no bit array has no flagged members to
                // rewrite.
                for (int i = 0; this.modifiedFields != null && i < this.modifiedFields.Count; i++)
                {
                    if (this.modifiedFields[i])
                    {
                        // Example: bits {true, false}, original "A" and current "B" for member 0,
                        // so member 0 is written back to "A" and member 1 is left alone.
                        object oldvalue = this.GetOriginalValue(table, i);

                        this.SetCurrentValue(table, i, this.entity, oldvalue);
                    }
                }
            }
            finally
            {
                this.internalChaning = changing;
            }

            // From Modified this runs AcceptChanges, which clears bits and originals and tells the
            // table the entry is Unchanged.
            this.ChangeState(table, EntityState.Unchanged);
        }

        /// <summary>
        /// Reverts one flagged member and clears its bit; an unflagged member or a null bit array
        /// does nothing. Its original pair stays in the list until the changes are accepted.
        /// </summary>
        public void RejectPropertyChanges(EntityTable<TRow> table, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            if (this.state == EntityState.Unchanged)
                return;

            int index = table.BrowsingMembers.IndexOf(propertyName);

            if (this.modifiedFields != null && this.modifiedFields[index])
            {
                bool changing = this.internalChaning;
                try
                {
                    this.internalChaning = true;

                    object oldvalue = this.GetOriginalValue(table, index);

                    this.SetCurrentValue(table, index, this.entity, oldvalue);

                    this.modifiedFields[index] = false;
                }
                finally
                {
                    this.internalChaning = changing;
                }

                // Example: bits {true, true} with member 0 rejected become {false, true}, so the
                // entry stays Modified; once no bit is left, the entry becomes Unchanged.
                for (int i = 0; i < this.modifiedFields.Count; i++)
                {
                    if (this.modifiedFields[i])
                        return;
                }

                this.ChangeState(table, EntityState.Unchanged);
            }
        }
        #endregion

        #region IsPropertyChanged

        /// <summary>
        /// Compares the current value with the recorded original using object.Equals. A member with
        /// no recorded original throws instead of returning false. This method does not call
        /// ValidateState.
        /// </summary>
        public bool IsPropertyChanged(EntityTable<TRow> table, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            EntityMember member = table.BrowsingMembers[propertyName];
            object currentvalue = member.GetValue(this.entity);
            object originalvalue;
            if (!this.FindOriginalValue(member, out originalvalue))
            {
                throw new InvalidOperationException("Original value not found ");
            }

            object oldvalue = ((MemberValue)originalvalue).value;

            return !object.Equals(currentvalue, oldvalue);
        }
        #endregion

        /// <summary>
        /// Moves the entry to a requested state by calling AcceptChanges, SetModified,
        /// SetModifiedAll, Delete or Detach. An unknown requested value throws ArgumentException,
        /// and a Detached entry ignores every request.
        /// </summary>
        public void ChangeState(EntityTable<TRow> table, EntityState requestedState)
        {
            switch (this.State)
            {
                case EntityState.Added:
                    switch (requestedState)
                    {
                        case EntityState.Added:
                            break;
                        case EntityState.Unchanged:
                            this.AcceptChanges(table);
                            break;
                        // Example: Added to Modified first accepts, giving Unchanged, then
                        // SetModified reports Unchanged to Modified, and every member is flagged.
                        case EntityState.Modified:
                            this.AcceptChanges(table);
                            this.SetModified(table);
                            this.SetModifiedAll(table);
                            break;
                        // Accepting first lets Delete see Unchanged and end in Deleted instead of
                        // handing an Added entry over as Detached.
                        case EntityState.Deleted:
                            this.AcceptChanges(table);
                            this.Delete(table);
                            break;
                        case EntityState.Detached:
                            this.Detach(table);
                            break;
                        default:
                            throw new ArgumentException(string.Format(
                                "The object state {0} is a unknown state", requestedState));
                    }
                    break;

                case EntityState.Unchanged:
                    switch (requestedState)
                    {
                        case EntityState.Unchanged:
                            break;
                        // The move to Added clears change data and sets the field directly, with
                        // no table call.
                        case EntityState.Added:
                            this.modifiedFields = null;
                            this.originalValues = null;
                            this.state = EntityState.Added;
                            break;
                        case EntityState.Modified:
                            this.SetModified(table);
                            this.SetModifiedAll(table);
                            break;
                        case EntityState.Deleted:
                            this.Delete(table);
                            break;
                        case EntityState.Detached:
                            this.Detach(table);
                            break;
                        default:
                            throw new ArgumentException(string.Format(
                                "The object state {0} is a unknown state", requestedState));
                    }
                    break;

                case EntityState.Modified:
                    switch (requestedState)
                    {
                        case EntityState.Added:
                            this.modifiedFields = null;
                            this.originalValues = null;
                            this.state = EntityState.Added;
                            break;
                        // Unlike RevertChanges, accepting keeps the edited current values.
                        case EntityState.Unchanged:
                            this.AcceptChanges(table);
                            break;
                        // SetModified does nothing for an entry already Modified; only the bits
                        // are set, all of them.
                        case EntityState.Modified:
                            this.SetModified(table);
                            this.SetModifiedAll(table);
                            break;
                        case EntityState.Deleted:
                            this.Delete(table);
                            break;
                        case EntityState.Detached:
                            this.Detach(table);
                            break;
                        default:
                            throw new ArgumentException(string.Format(
                                "The object state {0} is a unknown state", requestedState));
                    }
                    break;
                case EntityState.Deleted:
                    switch (requestedState)
                    {
                        case EntityState.Deleted:
                            break;
                        case EntityState.Added:
                            // 再Add
                            this.modifiedFields = null;
                            this.originalValues = null;
                            this.state = EntityState.Added;
                            break;
                        // Originals are dropped and the table is told before the field changes,
                        // matching the order used in AcceptChanges.
                        case EntityState.Unchanged:
                            this.modifiedFields = null;
                            this.originalValues = null;
                            table.ChangeState(this, EntityState.Deleted, EntityState.Unchanged);
                            this.state = EntityState.Unchanged;
                            break;
                        case EntityState.Modified:
                            // 削除取消
                            table.ChangeState(this, EntityState.Deleted, EntityState.Modified);
                            this.state = EntityState.Modified;
                            this.SetModifiedAll(table);

                            break;
                        case EntityState.Detached:
                            this.Detach(table);
                            break;
                        default:
                            throw new ArgumentException(
                                string.Format("The object state {0} is a unknown state", requestedState));
                    }
                    break;
                // A Detached entry takes no request, and no ValidateState check runs here.
                case EntityState.Detached:
                    break;
                case EntityState.Detached | EntityState.Unchanged:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Only the exact Detached value throws; combined flag values pass the check.
        /// </summary>
        private void ValidateState()
        {
            if (this.State == EntityState.Detached)
            {
                throw new System.InvalidOperationException
                            ("The object is in a detached state. This operation cannot be performed"
                            + " on an ObjectStateEntry when the object is detached.");
            }
        }
    }
}
