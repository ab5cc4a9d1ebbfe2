namespace Pelrovio.PS.Auto.Application.Dtos._Shared;

public class WorkFlowDto
{
    public Guid Id { get; set; }
    public string InsertUserFullName { get; set; }
    public string EditorRole { get; set; }
    public DateTime InsertTime { get; set; }
}

public class WorkFlowRequestDto
{
    public Guid Id { get; set; }
    public int Count { get; set; }
}
