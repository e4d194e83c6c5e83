/*
 * Node of a tree with a parent link and a child collection; ObservableCollection raises change
 * notifications when children are added or removed. Each node also carries an ID, name, selection
 * flag, default value, child counter, a CzyNowa flag and MinMarza and MaxMarza decimals.
 */
using System.Collections.ObjectModel;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface ITreeNode
    {
        ObservableCollection<ITreeNode> Children { get; set; }

        int ID { get; set; }

        string Name { get; set; }

        bool IsSelected { get; set; }

        ITreeNode Parent { get; set; }

        void AddChild(ITreeNode child);

        void RemoveChild(ITreeNode child);

        decimal DefaultValue { get; set; }

        int CounterChildren { get; set; }

        bool CzyNowa { get; set; }

        decimal MinMarza { get; set; }

        decimal MaxMarza { get; set; }
    }
}
