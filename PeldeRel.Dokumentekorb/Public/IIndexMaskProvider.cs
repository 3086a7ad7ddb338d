/*
 * A document tray plug-in's index mask: the tray shows it in its workspace with the list of its
 * data-quality messages and the mask's behaviour, shows the index data of the selected document,
 * keeps the entered data when it closes and clears the fields on request.
 */
using System.Collections.Generic;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.Workspaces;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IIndexMaskProvider
    {
        void ShowIndexMask(IWorkspace workspace, IListMessageListener dataQualityMessageListener, IndexMaskBehaviorData initialIndexMaskBehaviorData);

        void ShowIndex(ITrayDocument document);

        IList<ITrayDocument> SaveOnClose();

        void ClearFields();
    }
}
