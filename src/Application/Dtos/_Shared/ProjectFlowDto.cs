namespace Pelrovio.PS.Auto.Application.Dtos._Shared;

public class ProjectFlowDto
{
    public Guid Id { get; set; }
    public string InsertUserFullName { get; set; }
    public string EditorRole { get; set; }
    public string Description { get; set; }
    public DateTime InsertTime { get; set; }
}

public class ProjectFlowRequestDto
{
    public Guid Id { get; set; }
    public int Count { get; set; }
}
