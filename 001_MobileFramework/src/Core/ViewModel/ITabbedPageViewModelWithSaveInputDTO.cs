/*
 * Holds a settable SaveDataInputDTO whose type must implement ISaveInputDTO.
 */
namespace MobileFramework.Core.ViewModel
{
    public interface ITabbedPageViewModelWithSaveInputDTO<DTO> where DTO : ISaveInputDTO
    {
        DTO SaveDataInputDTO { get; set; }
    }
}
