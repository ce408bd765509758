-- WebClient database (PostgreSQL): node groups and their nodes, schedules (profiles), holidays.
-- Temperatures are held in °F.
DROP SCHEMA IF EXISTS public CASCADE;
CREATE SCHEMA public;

CREATE TABLE NodeGroup (
    NodeGroupID      serial PRIMARY KEY,
    NodeGroupName    varchar(50) NOT NULL,
    OccupancyTemp    int,            -- WPT occupied set point
    UnOccupancyTemp  int,            -- WPT unoccupied set point
    OccupiedDBTemp   int,            -- DB occupied mid temperature
    UnoccupiedDBTemp int,            -- DB unoccupied mid temperature
    OccupiedDBSpan   int,            -- DB occupied cool-above less heat-below
    UnoccupiedDBSpan int,            -- DB unoccupied cool-above less heat-below
    IsToDEnabled     boolean NOT NULL DEFAULT false,
    ModifiedBy       varchar(50)
);

-- NodeType: 'WPT', 'DB', or NULL while the node has not reported to the Green Box Controller
CREATE TABLE Node (
    NodeID      serial PRIMARY KEY,
    NodeGroupID int NOT NULL REFERENCES NodeGroup,
    NodeName    varchar(50) NOT NULL,
    NodeType    varchar(3),
    MinSetPoint int NOT NULL,
    MaxSetPoint int NOT NULL,
    OccState    int NOT NULL DEFAULT 0
);

-- ProfileTypeID: 1 week day, 2 week end, 4 special day (on SpecialDay)
CREATE TABLE Profile (
    ProfileID     serial PRIMARY KEY,
    NodeGroupID   int NOT NULL REFERENCES NodeGroup,
    ProfileTypeID int NOT NULL,
    ProfileName   varchar(100) NOT NULL,
    SpecialDay    date,
    ModifiedBy    varchar(50)
);

CREATE TABLE ProfileSetPoint (
    ProfileID           int NOT NULL REFERENCES Profile ON DELETE CASCADE,
    SetPointTime        timestamp NOT NULL,
    SetPointTemperature int NOT NULL
);

CREATE TABLE Holiday (
    HolidayID   serial PRIMARY KEY,
    NodeGroupID int NOT NULL REFERENCES NodeGroup,
    HolidayDate date NOT NULL,
    Remarks     varchar(100) NOT NULL,
    AddedBy     varchar(50)
);

-- GroupType: 0 all nodes WPT, 1 all DB, 2 both, -1 a node has not reported its type
CREATE VIEW NodeGroupType AS
SELECT g.NodeGroupID, g.NodeGroupName,
       CASE WHEN COUNT(n.NodeID) > COUNT(n.NodeType) THEN -1
            WHEN MIN(n.NodeType) <> MAX(n.NodeType) THEN 2
            WHEN MIN(n.NodeType) = 'DB' THEN 1
            ELSE 0 END AS GroupType
FROM NodeGroup g LEFT JOIN Node n ON n.NodeGroupID = g.NodeGroupID
GROUP BY g.NodeGroupID, g.NodeGroupName;
