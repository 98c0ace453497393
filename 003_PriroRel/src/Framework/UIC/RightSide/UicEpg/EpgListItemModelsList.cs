using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using EPG.Data;
using UIC.RightSide.Scheduler;

namespace UIC.RightSide.UicEpg
{
    /// <summary>
    /// The rows of an EPG list model, made by the platform's item factory when it set one. A list
    /// bound to it hears when the rows are made again.
    /// </summary>
    public class EpgListItemModelsList : IEnumerable<EpgEventItemModel>, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public interface IItemFactory
        {
            EpgEventItemModel CreateItem(EpgEventItemModel.EpgEventItemModelParams p, EpgEvent ev);
        }

        readonly EpgListModel _Owner;
        List<EpgEventItemModel> _Items = new List<EpgEventItemModel>();
        IItemFactory _ItemFactory;

        public EpgListItemModelsList(EpgListModel owner)
        {
            _Owner = owner;
        }

        /// <summary>
        /// Setting it makes the rows again with the new factory.
        /// </summary>
        public IItemFactory ItemFactory
        {
            get { return _ItemFactory; }
            set
            {
                _ItemFactory = value;
                _Owner.Refresh();
            }
        }

        /// <summary>
        /// The scheduler's tasks on the list's channel when the rows were made; null without a
        /// channel.
        /// </summary>
        public SchedulerTimeIntervals RecordIntervals { get; private set; }

        public int Count { get { return _Items.Count; } }

        public EpgEventItemModel this[int index] { get { return _Items[index]; } }

        public int IndexOf(EpgEventItemModel item)
        {
            return _Items.IndexOf(item);
        }

        internal void Fill(List<EpgEvent> events, SchedulerTimeIntervals recordIntervals)
        {
            RecordIntervals = recordIntervals;
            var p = new EpgEventItemModel.EpgEventItemModelParams(_Owner);
            var items = new List<EpgEventItemModel>();
            foreach (EpgEvent ev in events)
                items.Add(_ItemFactory != null ? _ItemFactory.CreateItem(p, ev) : new EpgEventItemModel(p, ev));
            _Items = items;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        internal void UpdateRecordIntervals(SchedulerTimeIntervals recordIntervals)
        {
            RecordIntervals = recordIntervals;
            foreach (EpgEventItemModel item in _Items)
                item.UpdateRightMarkColor();
        }

        public IEnumerator<EpgEventItemModel> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
