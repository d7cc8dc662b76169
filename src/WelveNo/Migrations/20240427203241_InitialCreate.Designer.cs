using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using WelveNo.DataLayer;

#nullable disable

namespace WelveNo.Migrations
{
    public partial class InitialCreate
    {
    }
}
