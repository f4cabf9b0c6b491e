/*
 * Tab view-model contract: TabIndex, validation, temporary saving, and updating a reference-type
 * DTO through UpdateCloseInputDTO.
 */
namespace MobileFramework.Core.ViewModel
{
    public interface IDynamicTabViewModel
    {
        int TabIndex { get; }
        void IsFilledOutBefore(int limitTabIndex);
        bool ValidateFilledOut();
        void SaveTemporaryData();
        void UpdateCloseInputDTO<T>(T dto) where T : class;
    }
}
