/*
 * Registers two-way AutoMapper maps between the medical fact entities and their models, and
 * between the domain Provider entity and its view model.
 */
using AutoMapper;
using CYRODOR.OHMS.Domain.Entities;
using OHMS.Provider.Identity;
using OHMS.Provider.Models;

namespace OHMS.Provider.AutoMapper
{

    public class MedicalFactProfile : Profile
    {
        public MedicalFactProfile()
        {
            
            CreateMap<MedicalFactEmployee, EmployeeMedicalFact>().ReverseMap();
            CreateMap<MedicalFactFamily, FamilyMedicalFact>().ReverseMap();
            CreateMap<CYRODOR.OHMS.Domain.Entities.Provider, ProviderInformationViewModel>().ReverseMap(); 
             
        }
    }
}
