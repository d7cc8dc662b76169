#pragma warning disable CS1591
 
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace WelveNo.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
    }
}
